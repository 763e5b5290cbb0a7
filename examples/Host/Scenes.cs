/*
 * Builds each scene's object tree in code whenever Engine.Load passes a name to Build, which
 * Program installs as Engine.scene_builder. Build keeps the scene's root in a static field and
 * creates it inactive, and the helpers hang their objects under that root or under a parent they
 * are given. Because of this, no behaviour's Awake runs until the tree is wired and the root is
 * switched on. Manager and UI fields are filled directly, and their lists and UnityEvents rely on
 * the empty instances that Engine.FillSerialized creates when a component is added. Objects
 * created hidden are neither awakened nor found by GameObject.Find until they are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the four scenes in code, as the engine would load them from their scene files: the
/// manager on "GameManager" with its fields wired, the UI, the upper screen's views and item
/// pictures as blank placeholders, and the stage's objects named as its script expects.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Parent of every object that Add is given no parent for; each Build replaces it, and
	/// Engine.Load has already destroyed the previous tree.
	/// </summary>
	static GameObject root;

	/// <summary>Builds the named scene; any other name is an empty scene.</summary>
	public static void Build(string scene_name)
	{
		root = new GameObject(scene_name);
		// AddComponent calls Awake at once on an active object, so keeping the root off defers
		// every Awake until the root is switched on, when all the fields below are set.
		root.SetActive(false);
		switch (scene_name)
		{
			case "Select": Select(); break;
			case "Stage00": Stage00(); break;
			case "Stage07": Stage07(); break;
			case "Result": Result(); break;
			// Leaves the scene with only its root.
			default: Engine.Print("empty scene: " + scene_name + " is not built here"); break;
		}
		root.SetActive(true);
	}

	/// <summary>An object under parent (the scene's root when null) with the given components.</summary>
	static GameObject Add(string name, GameObject parent = null, params Type[] types)
	{
		GameObject g = new GameObject(name);
		// Parenting comes before the components so that AddComponent sees the inactive root and
		// does not run Awake early; with the order swapped, a new top-level object is active and
		// would wake its behaviours half-wired.
		g.transform.parent = (parent ?? root).transform;
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	static GameObject Hidden(string name, GameObject parent = null, params Type[] types)
	{
		GameObject g = Add(name, parent, types);
		// Switched off after its components are added, so its behaviours stay unawakened until it
		// is shown, and Program's GameObject.Find cannot reach it.
		g.SetActive(false);
		return g;
	}

	/// <summary>A tappable object in the room: a sprite with a collider.</summary>
	static GameObject Thing(string name, GameObject parent, bool tappable = true)
	{
		GameObject g = Add(name, parent, typeof(SpriteRenderer), typeof(Collider));
		// With tappable false the collider is present but disabled.
		g.GetComponent<Collider>().enabled = tappable;
		return g;
	}

	static T Manager<T>() where T : GameManager
	{
		// The manager gets its own object under the root, named "GameManager"; Program.State finds
		// it by type, not by name.
		return Add("GameManager").AddComponent<T>();
	}

	static GameObject FadeSprite(string name, GameObject parent)
	{
		GameObject g = Add(name, parent, typeof(UI2DSprite), typeof(TweenAlpha), typeof(UI_Fade), typeof(Collider2D));
		// UI_Fade's obj points back to the object that carries it.
		g.GetComponent<UI_Fade>().obj = g;
		return g;
	}

	/// <summary>The UI every scene has: fade, both bars with their buttons and text frame, the dialogue label, clear panel, menu, joint and colour.</summary>
	static void UI(GameManager gm, params TextEvent[] events)
	{
		GameObject ui = Add("UI");
		// GameManager's InitUI calls Init on fade, tool, clear, menu, joint and color, so this
		// method must set all six before the manager's Start runs.
		gm.ui.fade = FadeSprite("Fade", ui).GetComponent<UI_Fade>();

		UI_Toolbar tool = Add("Toolbar", ui, typeof(UI_Toolbar)).GetComponent<UI_Toolbar>();
		tool.obj = tool.gameObject;
		// Both bars are fade sprites because GameManager.ToolbarFade takes the UI_Fade component
		// from top.obj and bottom.obj.
		tool.top.obj = FadeSprite("ToolbarTop", tool.gameObject);
		tool.top.menu = Add("BtnMenu", tool.top.obj);
		tool.top.hint = Add("BtnHint", tool.top.obj);
		tool.top.location_frame = Add("LocationFrame", tool.top.obj);
		tool.top.location_label = Add("LocationLabel", tool.top.location_frame, typeof(UILabel)).GetComponent<UILabel>();
		tool.bottom.obj = FadeSprite("ToolbarBottom", tool.gameObject);
		tool.bottom.text_frame = Add("TextFrame", tool.bottom.obj);
		tool.bottom.chara_frame = Add("CharaFrame", tool.bottom.obj);
		tool.move.obj = Add("BtnMove", tool.bottom.obj);
		tool.move.btn_left = Add("BtnLeft", tool.move.obj, typeof(Collider2D));
		tool.move.btn_right = Add("BtnRight", tool.move.obj, typeof(Collider2D));
		tool.move.btn_center = Add("BtnCenter", tool.move.obj, typeof(Collider2D));
		tool.action.obj = Add("BtnAction", tool.bottom.obj);
		tool.action.btn_tap = Add("BtnTap", tool.action.obj, typeof(Collider2D));
		tool.action.btn_back = Add("BtnBack", tool.action.obj, typeof(Collider2D));
		tool.action.btn_close = Add("BtnClose", tool.action.obj, typeof(Collider2D));
		gm.ui.tool = tool;

		gm.ui.text = Add("Text", ui, typeof(UI_Text)).GetComponent<UI_Text>();
		// The label sits inside the bottom bar's text frame, which TextShow and TextClose switch
		// on and off; Program.State reads its text.
		gm.ui.text.text_labels = Add("TextLabel", tool.bottom.text_frame, typeof(UILabel)).GetComponent<UILabel>();

		UI_Clear clear = Add("Clear", ui, typeof(UI_Clear)).GetComponent<UI_Clear>();
		// The clear panel starts hidden. Its base fades from 0 to 0.7 alpha, and its button starts
		// clear with its collider disabled.
		clear.obj = Hidden("ClearPanel", clear.gameObject);
		clear.bases = Add("ClearBase", clear.obj, typeof(UI2DSprite), typeof(TweenAlpha));
		clear.bases.GetComponent<TweenAlpha>().from = 0f;
		clear.bases.GetComponent<TweenAlpha>().to = 0.7f;
		clear.btn_clear = Add("BtnClear", clear.obj, typeof(UI2DSprite), typeof(TweenAlpha), typeof(Collider2D));
		clear.btn_clear.GetComponent<TweenAlpha>().from = 0f;
		clear.btn_clear.GetComponent<Collider2D>().enabled = false;
		// The two decorations are alike but mirrored: their position tweens end at x -3 and x 3.
		clear.deco_left = Deco("DecoLeft", clear.obj, -3f);
		clear.deco_right = Deco("DecoRight", clear.obj, 3f);
		gm.ui.clear = clear;

		UI_Menu menu = Add("Menu", ui, typeof(UI_Menu)).GetComponent<UI_Menu>();
		// Menu and joint get the same set of children under different prefixes, since
		// GameObject.Find returns the first active object with a name, and only distinct names
		// keep each one reachable.
		menu.obj = Hidden("MenuPanel", menu.gameObject);
		menu.close = Add("BtnMenuClose", menu.obj, typeof(Collider2D));
		menu.st_num_01 = Add("MenuStageNum", menu.obj, typeof(UISprite)).GetComponent<UISprite>();
		menu.title_label = Add("MenuTitle", menu.obj, typeof(UILabel)).GetComponent<UILabel>();
		menu.before_rect = Add("MenuBeforeAd", menu.obj);
		menu.after_rect = Add("MenuAfterAd", menu.obj);
		menu.iap_banner = Add("MenuIAPBanner", menu.obj);
		menu.and_btns = Add("MenuAndroidButtons", menu.obj);
		menu.ios_btns = Add("MenuIOSButtons", menu.obj);
		gm.ui.menu = menu;

		UI_Joint joint = Add("Joint", ui, typeof(UI_Joint)).GetComponent<UI_Joint>();
		joint.obj = Hidden("JointPanel", joint.gameObject);
		joint.st_num_01 = Add("JointStageNum", joint.obj, typeof(UISprite)).GetComponent<UISprite>();
		joint.title_label = Add("JointTitle", joint.obj, typeof(UILabel)).GetComponent<UILabel>();
		joint.before_rect = Add("JointBeforeAd", joint.obj);
		joint.after_rect = Add("JointAfterAd", joint.obj);
		joint.iap_banner = Add("JointIAPBanner", joint.obj);
		joint.and_btns = Add("JointAndroidButtons", joint.obj);
		joint.ios_btns = Add("JointIOSButtons", joint.obj);
		gm.ui.joint = joint;

		UI_Color color = Add("Color", ui, typeof(UI_Color), typeof(UI2DSprite), typeof(TweenColor), typeof(Collider2D)).GetComponent<UI_Color>();
		color.obj = color.gameObject;
		// Opaque black.
		color.change_color = new Color(0f, 0f, 0f, 1f);
		gm.ui.color = color;

		// text_events is already an empty list, made by FillSerialized when the manager was added,
		// so AddRange needs no null check; the same holds for item.item_state, which is why a new
		// scene reports no items.
		gm.text_events.AddRange(events);
		// Room and upper screen hang directly off the root. InitScreen switches the room on in the
		// manager's Start.
		gm.screen.obj = Add("Room");
		gm.up_screen.obj = Add("UpScreen");
	}

	static GameObject Deco(string name, GameObject parent, float x)
	{
		GameObject g = Add(name, parent, typeof(UI2DSprite), typeof(TweenPosition), typeof(TweenAlpha));
		g.GetComponent<TweenPosition>().to = new Vector3(x, 0f, 0f);
		g.GetComponent<TweenAlpha>().from = 0f;
		return g;
	}

	/// <summary>A dialogue with one placeholder line per entry up to the last one shown: "EVENT N".</summary>
	static TextEvent Dialogue(string event_name, int last)
	{
		TextEvent e = ScriptableObject.CreateInstance<TextEvent>();
		e.event_name = event_name;
		// The bound is inclusive, so last + 1 lines result: Dialogue("Common", 6) gives "Common 0"
		// through "Common 6", seven entries, all spoken by Character.System.
		for (int i = 0; i <= last; i++)
		{
			e.parameters.Add(new TextParameter { text = event_name + " " + i, character = Character.System });
		}
		return e;
	}

	/// <summary>Views of the upper screen, hidden until shown by name.</summary>
	static void Views(GameManager gm, params string[] names)
	{
		// Views must be direct children of the upper screen, because UpscreenShow looks them up by
		// name with transform.Find on up_screen.obj.
		foreach (string n in names) Hidden(n, gm.up_screen.obj);
	}

	/// <summary>The open and closed states of a piece ([0] open, hidden; [1] closed).</summary>
	static GameObject[] Pair(string open, string close, GameObject parent, bool tappable = true)
	{
		// tappable applies only to the closed piece, and the open piece always gets an enabled
		// collider. The order matches OpenClose, which sets [0] to open and [1] to its opposite.
		GameObject[] pair = { Thing(open, parent), Thing(close, parent, tappable) };
		pair[0].SetActive(false);
		return pair;
	}

	static void Select()
	{
		SelectManager gm = Manager<SelectManager>();
		UI(gm);
		gm.btn_home = Add("BtnHome", gm.screen.obj, typeof(Collider2D));
		gm.btn_select = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// The names are "_0" plus i + 1, so i = 7 gives "BtnSelect_08"; the pattern holds only
			// up to nine buttons.
			gm.btn_select[i] = Hidden("BtnSelect_0" + (i + 1), gm.screen.obj, typeof(Collider2D));
			gm.stage_clear.Add(Hidden("ClearMark_0" + (i + 1), gm.screen.obj));
		}
	}

	static void Stage00()
	{
		Manager00 gm = Manager<Manager00>();
		UI(gm, Dialogue("Intro", 0), Dialogue("Common", 6));
		gm.dummy = Thing("Dummy", gm.screen.obj);
		Views(gm, "TextUp", "item_dummy_01");
	}

	/// <summary>The stage 06 and 08 pieces that Manager07's back reads; not in this room.</summary>
	static void Unused(GameManager gm)
	{
		// The holder is hidden, so none of these pieces is active or findable, yet the manager's
		// Sc06_ and Sc08_ open methods still get real pairs to switch.
		GameObject unused = Hidden("OtherStagesPieces");
		gm.up_screen.sc06_box_open = Pair("Sc06_Box_Open", "Sc06_Box_Close", unused);
		gm.up_screen.sc06_drawer_01_open = Pair("Sc06_Drawer_Open_01", "Sc06_Drawer_Close_01", unused);
		gm.up_screen.sc06_drawer_02_open = Pair("Sc06_Drawer_Open_02", "Sc06_Drawer_Close_02", unused);
		gm.up_screen.sc08_storage_open = Pair("Sc08_Storage_Open", "Sc08_Storage_Close", unused);
	}

	static void Stage07()
	{
		Manager07 gm = Manager<Manager07>();
		// Each dialogue has last + 1 entries: "Stage" runs from 0 to 18 (19 lines) and "Item" from
		// 0 to 14.
		UI(gm, Dialogue("Intro", 0), Dialogue("Stage", 18), Dialogue("Item", 14), Dialogue("Common", 4), Dialogue("Chara", 0), Dialogue("Clear", 0));
		GameObject room = gm.screen.obj, up = gm.up_screen.obj;
		Views(gm, "TextUp", "Sc06_Chest", "item_birdfeed_01", "item_key_03", "item_cup_01", "item_cup_02", "item_cup_03", "item_oilcan_01");

		gm.st07_birdfeed = Thing("St07_Birdfeed", room);
		gm.st07_set_birdfeed = Thing("Sc07_Birdfeed", room);
		// Tappable but not drawn, since only the renderer is off.
		gm.st07_set_birdfeed.GetComponent<SpriteRenderer>().enabled = false;
		// The first bird starts hidden; the second is active but fully transparent.
		gm.st07_birds = new[] { Hidden("St07_Bird_01", room, typeof(SpriteRenderer)), Invisible("St07_Bird_02", room) };
		gm.st07_key = Invisible("St07_Key", room);
		// The key is transparent and gets a disabled collider, so it cannot be tapped as built.
		gm.st07_key.AddComponent<Collider>().enabled = false;
		gm.st07_lock = Thing("St07_Lock", room);

		// The chest: locked until the key is used; holds both cups and the case.
		gm.up_screen.sc06_chest_open = Pair("Sc06_Chest_Open", "Sc06_Chest_Close", room, false);
		// Cup boxes and case are children of the open chest, so they stay hidden until
		// Sc06_Open_Chest(true) shows it.
		gm.st07_cup_case = new[] { Thing("Up_CupBox_01", gm.up_screen.sc06_chest_open[0]), Thing("Up_CupBox_02", gm.up_screen.sc06_chest_open[0]) };
		gm.st07_case = Thing("St07_Case", gm.up_screen.sc06_chest_open[0]);

		// The case's view: its keypad, then the case itself, openable once the code is in.
		GameObject case_view = Hidden("item_case_02", up);
		gm.st07_input_obj = Thing("St07_Input", case_view);
		gm.st07_input = gm.st07_input_obj.AddComponent<St07_Input>();
		// Four-digit answer with autocheck on; display_num and tenkey_obj below are sized to
		// match, with four digits and ten keys.
		gm.st07_input.answer_text = "0713";
		gm.st07_input.input_max = 4;
		gm.st07_input.autocheck = true;
		gm.st07_input.display_num = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// "_0" plus i gives St07_Display_00 to St07_Display_03.
			gm.st07_input.display_num[i] = Add("St07_Display_0" + i, gm.st07_input_obj, typeof(SpriteRenderer));
			gm.st07_input.display_num[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		gm.st07_input_btn = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gm.st07_input_btn[i] = Thing("St07_Input_Btn_" + i, gm.st07_input_obj);
			gm.st07_input_btn[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		// One shared array: the keypad and the manager both hold the same ten buttons.
		gm.st07_input.tenkey_obj = gm.st07_input_btn;
		// The event fields already exist, because FillSerialized creates UnityEvents when
		// St07_Input is added.
		Listen(gm.st07_input, "clear", gm.InputClear);
		Listen(gm.st07_input, "faild", gm.InputFaild);
		gm.st07_case_open = Pair("St07_Case_Open", "St07_Case_Close", case_view, false);
		gm.st07_oil = Thing("St07_Oil", gm.st07_case_open[0]);

		// The bag: its zip takes the oil, then it opens on the ring case.
		gm.st07_set_oil = Thing("St07_Set_Oil", room);
		gm.st07_bag_open = Pair("St07_Bag_Open", "St07_Bag_Close", room, false);
		gm.st07_ringcase = Thing("St07_RingCase", gm.st07_bag_open[0]);
		GameObject ring_view = Hidden("item_case_03", up);
		// Built by hand in Pair's order, [0] open and hidden, [1] closed; neither part has a
		// collider.
		gm.st07_case_ring = new[] { Hidden("St07_Case_Ring_Open", ring_view), Add("St07_Case_Ring_Close", ring_view) };

		gm.st07_set_cup = new[] { Thing("St07_Set_Cup_01", room), Thing("St07_Set_Cup_02", room), Thing("St07_Set_Cup_03", room), Thing("St07_Set_Cup_04", room) };
		// Of the four cup spots, only the first two start visible.
		gm.st07_set_cup[2].SetActive(false);
		gm.st07_set_cup[3].SetActive(false);
		// These three are kept in no field and can be reached only by name.
		Thing("St07_Chara", room);
		Thing("St07_Record", room);
		Thing("St07_Ticket", room);
		Unused(gm);
	}

	/// <summary>A sprite that is clear until its alpha tween plays.</summary>
	static GameObject Invisible(string name, GameObject parent)
	{
		GameObject g = Add(name, parent, typeof(SpriteRenderer), typeof(TweenAlpha));
		// Alpha 0 makes the sprite fully transparent.
		g.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		g.GetComponent<TweenAlpha>().from = 0f;
		return g;
	}

	/// <summary>Wires a serialized UnityEvent of a component to a method, as the inspector does.</summary>
	static void Listen(object target, string field, UnityEngine.Events.UnityAction call)
	{
		// GetField returns null for a name the type lacks, and GetValue then throws; the field
		// must also hold a UnityEvent for the cast below.
		object e = target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
		((UnityEngine.Events.UnityEvent)e).AddListener(call);
	}

	static void Result()
	{
		ResultManager gm = Manager<ResultManager>();
		UI(gm);
		gm.result = Hidden("ResultPanel", gm.screen.obj);
		gm.result_star = new[] { Hidden("Star_01", gm.screen.obj), Hidden("Star_02", gm.screen.obj) };
		// Both share buttons are children of the hidden result panel, so they appear only with it.
		Share("BtnShareTwitter", Social.SNSType.Twitter, gm.result);
		Share("BtnShareLINE", Social.SNSType.LINE, gm.result);
	}

	/// <summary>A share button for the stage just cleared.</summary>
	static void Share(string name, Social.SNSType type, GameObject parent)
	{
		Social social = Add(name, parent, typeof(Collider2D)).AddComponent<Social>();
		social.type = type;
		// The stage number is copied now, while GameEngine.stage_num still holds the value left by
		// the previous scene, for example 7 after Stage07. The copy must happen before the root's
		// activation runs GameManager's Awake, which rewrites stage_num from the scene's name.
		social.field = GameEngine.stage_num;
	}
}
