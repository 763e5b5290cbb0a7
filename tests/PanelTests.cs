/*
 * Checks the stage UI panels, most of them on the stage 07 scene built through Scenes.Build, plus
 * a few hand-made components. Settings are given through PlayerPrefs before a panel reads them.
 * Timed effects are stepped with Engine.Run, and assertions read anchors, alpha, colliders and
 * active flags between steps.
 */
using UnityEngine;
using Xunit;

public class PanelTests : SceneTest
{
	/// <summary>The UI of stage 07 as the host builds it, after its first frame has run InitUI.</summary>
	static GameManager Stage07()
	{
		Engine.scene_builder = Scenes.Build;
		Engine.Load("Stage07");
		Engine.Frame();
		return Object.FindObjectOfType<GameManager>();
	}

	/// <summary>
	/// Returns the top and bottom absolute anchors of a bar.
	/// </summary>
	static int[] Anchors(GameObject bar)
	{
		UI2DSprite s = bar.GetComponent<UI2DSprite>();
		return new[] { s.topAnchor.absolute, s.bottomAnchor.absolute };
	}

	[Fact]
	public void ToolbarsTakeTheTerminalsOffsetsAndSwitchTheirButtons()
	{
		// The top offset of 40 gives -40 to -296, a 256-pixel bar. The bottom offset of 20 gives
		// 20 to 276.
		PlayerPrefs.SetInt("tool_top", 40);
		PlayerPrefs.SetInt("tool_bottom", 20);
		PlayerPrefs.SetInt("tool_bottom_ipad", 60);
		UI_Toolbar tool = Stage07().ui.tool;
		Assert.Equal(new[] { -40, -296, 276, 20 }, new[] { Anchors(tool.top.obj)[0], Anchors(tool.top.obj)[1], Anchors(tool.bottom.obj)[0], Anchors(tool.bottom.obj)[1] });
		Assert.False(tool.top.obj.activeSelf || tool.move.obj.activeSelf || tool.bottom.text_frame.activeSelf);

		// On the tablet terminal, the top bar sits at 0, and the bottom takes tool_bottom_ipad: 60
		// to 316.
		PlayerPrefs.SetString("use_terminal", "ios_tablet");
		GameEngine.stage_num = -1;
		tool.Init();
		Assert.Equal(new[] { 0, -256, 316, 60 }, new[] { Anchors(tool.top.obj)[0], Anchors(tool.top.obj)[1], Anchors(tool.bottom.obj)[0], Anchors(tool.bottom.obj)[1] });
		// RePosition puts the bottom bar at 0 to 256.
		tool.RePosition();
		Assert.Equal(new[] { 256, 0 }, Anchors(tool.bottom.obj));

		tool.ChangeBtnMode("action");
		tool.ChangeBtnMode("other");
		Assert.Equal(new[] { false, true }, new[] { tool.move.obj.activeSelf, tool.action.obj.activeSelf });
		tool.ChangeBtnAction("tap");
		Assert.Equal(new[] { true, false, false }, new[] { tool.action.btn_tap.activeSelf, tool.action.btn_back.activeSelf, tool.action.btn_close.activeSelf });
		tool.ChangeBtnAction("none");
		Assert.False(tool.action.btn_tap.activeSelf);
		// At stage_num -1, mode 2 leaves the centre button hidden. At stage 8 it shows only the
		// centre, and mode 1 shows only the right button.
		tool.ChangeBtnMove(2);
		Assert.False(tool.move.btn_center.activeSelf);
		GameEngine.stage_num = 8;
		tool.ChangeBtnMove(2);
		Assert.Equal(new[] { false, false, true }, new[] { tool.move.btn_left.activeSelf, tool.move.btn_right.activeSelf, tool.move.btn_center.activeSelf });
		tool.ChangeBtnMove(1);
		Assert.Equal(new[] { false, true }, new[] { tool.move.btn_left.activeSelf, tool.move.btn_right.activeSelf });
		tool.ChangeLocationLabel("Hall");
		Assert.Equal("Hall", tool.top.location_label.text);
	}

	[Fact]
	public void FadesAndColourTweenOverTheirTimeBlockingOnlyAsTheySay()
	{
		GameManager gm = Stage07();
		UI_Fade fade = gm.ui.fade;
		UI2DSprite sprite = fade.obj.GetComponent<UI2DSprite>();
		Collider2D block = fade.obj.GetComponent<Collider2D>();
		// The scene starts fully faded. The fade reaches half at 1 s and clear by about 2 s, then
		// stops blocking input.
		Assert.Equal(1f, sprite.color.a, 1);
		Engine.Run(1f);
		Assert.Equal(0.5f, sprite.color.a, 1);
		Engine.Run(1.02f);
		Assert.Equal(0f, sprite.color.a);
		Assert.False(block.enabled);
		// FadeIn blocks input at once and keeps blocking after it reaches full alpha.
		fade.StartCoroutine(fade.FadeIn(0.5f));
		Assert.True(block.enabled);
		Engine.Run(0.6f);
		Assert.Equal(1f, sprite.color.a);
		Assert.True(block.enabled);

		UI_Color color = gm.ui.color;
		// The colour change blocks input while red and green fall to 0 over 0.5 s, then stops
		// blocking. ColorReturn brings red back to 1.
		color.StartCoroutine(color.ColorChange(0.5f));
		Assert.True(color.col2d.enabled);
		Engine.Run(0.26f);
		Assert.Equal(0.5f, color.sprite.color.r, 1);
		Engine.Run(0.26f);
		Assert.Equal(new[] { 0f, 0f }, new[] { color.sprite.color.r, color.sprite.color.g });
		Assert.False(color.col2d.enabled);
		color.StartCoroutine(color.ColorReturn(0.2f));
		Engine.Run(0.3f);
		Assert.Equal(1f, color.sprite.color.r);
	}

	[Fact]
	public void ClearPanelFadesInOpensAndOnlyThenTakesItsButton()
	{
		UI_Clear clear = Stage07().ui.clear;
		Assert.Equal(new[] { 0f, 0f }, new[] { clear.bases.GetComponent<UI2DSprite>().color.a, clear.btn_clear.GetComponent<UI2DSprite>().color.a });
		// The panel is shown at once. After 2.5 s the button is fully visible but not yet
		// clickable, and it takes clicks by about 3.1 s.
		clear.StartCoroutine(clear.ClearShow());
		Assert.True(clear.obj.activeSelf);
		Engine.Run(2.5f);
		Assert.False(clear.btn_clear.GetComponent<Collider2D>().enabled);
		Assert.Equal(1f, clear.btn_clear.GetComponent<UI2DSprite>().color.a);
		Engine.Run(0.6f);
		Assert.True(clear.btn_clear.GetComponent<Collider2D>().enabled);
		Assert.Equal(3f, clear.deco_right.transform.localPosition.x);

		// ClearHide_A reads fade_min and fade_max for the button tween's duration, which is 0.6
		// here.
		PlayerPrefs.SetFloat("fade_min", 0.6f);
		PlayerPrefs.SetFloat("fade_max", 0.6f);
		clear.StartCoroutine(clear.ClearHide_A());
		Engine.Run(1.02f);
		Assert.Equal(new[] { 0f, 0f }, new[] { clear.deco_left.transform.localPosition.x, clear.deco_right.transform.localPosition.x });
		Assert.Equal(0.6f, clear.btn_clear.GetComponent<TweenAlpha>().duration);
		Engine.Run(0.62f);
		Assert.Equal(0f, clear.btn_clear.GetComponent<UI2DSprite>().color.a);
		// ClearHide_B over 0.3 s still leaves alpha at 0.7 at 0.28 s and reaches 0 by 0.32 s.
		clear.StartCoroutine(clear.ClearHide_B(0.3f));
		Engine.Run(0.28f);
		Assert.Equal(0.7f, clear.bases.GetComponent<UI2DSprite>().color.a, 3);
		Engine.Run(0.04f);
		Assert.Equal(0f, clear.bases.GetComponent<UI2DSprite>().color.a);
	}

	[Fact]
	public void MenuJointAndPurchaseWindowsSwitchTheirSets()
	{
		GameManager gm = Stage07();
		// Both panels take the stage number in their sprite name.
		Assert.Equal(new[] { "stage_num_07", "stage_num_07" }, new[] { gm.ui.menu.st_num_01.spriteName, gm.ui.joint.st_num_01.spriteName });
		gm.ui.menu.IAPHide();
		Assert.Equal(new[] { false, true, false, false, false }, new[] { gm.ui.menu.before_rect.activeSelf, gm.ui.menu.after_rect.activeSelf, gm.ui.menu.iap_banner.activeSelf, gm.ui.menu.and_btns.activeSelf, gm.ui.menu.ios_btns.activeSelf });
		gm.ui.joint.IAPShow();
		Assert.Equal(new[] { true, false, true, true, false }, new[] { gm.ui.joint.before_rect.activeSelf, gm.ui.joint.after_rect.activeSelf, gm.ui.joint.iap_banner.activeSelf, gm.ui.joint.and_btns.activeSelf, gm.ui.joint.ios_btns.activeSelf });
		gm.ui.menu.MenuChange(true);
		Assert.True(gm.ui.menu.obj.activeSelf);

		// The windows list keeps this order: obj, thanks, purchase, receipt, none.
		UI_IAP iap = Make("IAP", null, typeof(UI_IAP)).GetComponent<UI_IAP>();
		GameObject[] windows = { iap.obj = Make("Window"), iap.window_thanks = Make("Thanks"), iap.window_purchase = Make("Purchase"), iap.window_receipt = Make("Receipt"), iap.window_purchase_none = Make("None") };
		iap.IAPWindowShow();
		// ReceiptShow leaves the main window open and shows only the receipt among the others.
		iap.ReceiptShow();
		Assert.Equal(new[] { true, false, false, true, false }, System.Array.ConvertAll(windows, w => w.activeSelf));
		iap.PurchaseNoneShow();
		Assert.Equal(new[] { false, false, true }, new[] { iap.window_thanks.activeSelf, iap.window_receipt.activeSelf, iap.window_purchase_none.activeSelf });
		// Closing hides every window and plays the close sound.
		iap.IAPWindowClose();
		Assert.All(windows, w => Assert.False(w.activeSelf));
		Assert.Contains("sound: btn_close", Engine.log);
	}

	[Fact]
	public void MapSlidesByItsArrowWithTheButtonBlockedAndToggleJumps()
	{
		GameObject panel = Make("Map", null, typeof(TweenPosition));
		UI_Map map = Make("MapUI", null, typeof(UI_Map)).GetComponent<UI_Map>();
		map.obj = panel;
		map.map_base = Make("MapBase");
		map.btn_map = Make("BtnMap", null, typeof(Collider2D));
		map.btn_arrow = Make("Arrow", null, typeof(UISprite)).GetComponent<UISprite>();
		panel.GetComponent<TweenPosition>().duration = 0.4f;
		// The arrow button is blocked during the 0.4 s slide. The map then sits at -416 with its
		// base shown and the arrow flipped.
		map.MapChange();
		Assert.False(map.btn_map.GetComponent<Collider2D>().enabled);
		Engine.Run(0.5f);
		Assert.Equal(new object[] { -416f, true, true, UIBasicSprite.Flip.Horizontally }, new object[] { panel.transform.localPosition.x, map.map_base.activeSelf, map.btn_map.GetComponent<Collider2D>().enabled, map.btn_arrow.flip });
		// A second change slides back to -6, hides the base and unflips the arrow.
		map.MapChange();
		Engine.Run(0.5f);
		Assert.Equal(new object[] { -6f, false, UIBasicSprite.Flip.Nothing }, new object[] { panel.transform.localPosition.x, map.map_base.activeSelf, map.btn_arrow.flip });
		// MapToggle jumps straight to the open place without a slide, and the button stays
		// blocked.
		map.MapToggle(true);
		Assert.Equal(new object[] { -416f, true, false }, new object[] { panel.transform.localPosition.x, map.map_base.activeSelf, map.btn_map.GetComponent<Collider2D>().enabled });
	}

	static GameObject Trophy(string name, GameObject parent)
	{
		GameObject t = Make(name, parent);
		// The mark starts grey, so lighting it shows as red reaching 1.
		Make("Trophy_Mark", t, typeof(UISprite)).GetComponent<UISprite>().color = new Color(0.2f, 0.2f, 0.2f);
		Make("Trophy_Title", t, typeof(UILabel));
		return t;
	}

	[Fact]
	public void TrophiesLightWhenGotAndAreLitFromSavesAtStart()
	{
		// A saved "get" for trophy 1 makes its title show at start, while trophy 0 stays blank.
		PlayerPrefs.SetString("Trophy_1", "get");
		GameObject root = Make("Trophies");
		root.SetActive(false);
		UI_Trophy trophies = root.AddComponent<UI_Trophy>();
		trophies.trophy = new[] { Trophy("T0", root), Trophy("T1", root) };
		trophies.param = new[] { new UI_Trophy.Parameter { title = "First" }, new UI_Trophy.Parameter { title = "Second" } };
		root.SetActive(true);
		Engine.Frame();
		Assert.Equal(new[] { "", "Second" }, System.Array.ConvertAll(trophies.trophy, t => t.transform.Find("Trophy_Title").GetComponent<UILabel>().text));
		// TrophyGet lights the mark and saves "get" under the trophy's index.
		trophies.TrophyGet(0);
		Assert.Equal(1f, trophies.trophy[0].transform.Find("Trophy_Mark").GetComponent<UISprite>().color.r);
		Assert.Equal("get", PlayerPrefs.GetString("Trophy_0"));
	}

	[Fact]
	public void SessionKeepsTypedValuesAndDefaults()
	{
		Session.AllDelete();
		Session.SetInt("coins", 3);
		Session.SetString("name", "dog");
		// Reading "lives" with a default of 5 stores it, so a later read without a default also
		// gives 5.
		Assert.Equal(new object[] { 3, "dog", 5, 5, 0.5f, true }, new object[] { Session.GetInt("coins"), Session.GetString("name"), Session.GetInt("lives", 5), Session.GetInt("lives"), Session.GetFloat("speed", 0.5f), Session.GetBoolean("sound", true) });
		Session.ShowTable();
		Assert.Contains(Engine.log, l => l.StartsWith("ShowTable Session") && l.Contains("name -> dog"));
		// After Delete, a default is returned again. After AllDelete, a string reads as null.
		Session.Delete("coins");
		Assert.Equal(7, Session.GetInt("coins", 7));
		Session.AllDelete();
		Assert.Null(Session.GetString("name"));
	}

	public class Box : Singleton<Box>
	{
		public bool Check() { return CheckInstance(); }
	}

	[Fact]
	public void SingletonFindsTheSceneObjectAndDestroysALaterCopy()
	{
		Box first = Make("First", null, typeof(Box)).GetComponent<Box>();
		// Instance finds the object already in the scene.
		Assert.Same(first, Box.Instance);
		Box second = Make("Second", null, typeof(Box)).GetComponent<Box>();
		Assert.True(first.Check());
		// Checking on a second copy returns false and destroys it. Unity's == then reports the
		// destroyed object as null, and Instance is still the first.
		Assert.False(second.Check());
		Assert.True(second.gameObject == null);
		Assert.Same(first, Box.Instance);
	}
}
