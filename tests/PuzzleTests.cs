using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : SceneTest
{
	/// <summary>A keypad of the given type with four display sprites, wired before it wakes.</summary>
	static dynamic Keypad(Type type, string answer, bool autocheck, out int[] clear, out int[] faild, out GameObject[] display)
	{
		GameObject root = Make("Keypad");
		root.SetActive(false);
		dynamic pad = root.AddComponent(type);
		display = Sprites(4, "Display", root);
		pad.display_num = display;
		pad.answer_text = answer;
		pad.input_max = 4;
		pad.autocheck = autocheck;
		clear = Count(pad, "clear");
		faild = Count(pad, "faild");
		root.SetActive(true);
		return pad;
	}

	[Theory]
	[InlineData(typeof(Gimmic_Tenkey))]
	[InlineData(typeof(St07_Input))]
	[InlineData(typeof(St08_Input_01))]
	public void KeypadChecksOn100ResetsOn101AndStopsAtInputMax(Type type)
	{
		int[] clear, faild;
		GameObject[] display;
		dynamic pad = Keypad(type, "1234", false, out clear, out faild, out display);
		foreach (int d in new[] { 9, 2, 3, 4, 5 }) pad.TenkeyInput(d);
		Assert.Equal("9234", (string)pad.input_text);
		Assert.Equal(4, Lit(display));
		pad.TenkeyInput(100);
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		Assert.Equal("9234", (string)pad.input_text);
		pad.TenkeyInput(101);
		Assert.Equal(0, Lit(display));
		foreach (int d in new[] { 1, 2, 3, 4, 100 }) pad.TenkeyInput(d);
		Assert.Equal(new[] { 1, 1 }, new[] { clear[0], faild[0] });
	}

	[Fact]
	public void TenkeyWithAutocheckChecksAtInputMax()
	{
		int[] clear, faild;
		GameObject[] display;
		dynamic pad = Keypad(typeof(Gimmic_Tenkey), "1234", true, out clear, out faild, out display);
		foreach (int d in new[] { 1, 2, 3 }) pad.TenkeyInput(d);
		Assert.Equal(0, clear[0] + faild[0]);
		pad.TenkeyInput(5);
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		Assert.Equal(0, (int)pad.input_cnt);
	}

	[Fact]
	public void WeightedKeypadAddsItsWeightsAndComparesTheTotal()
	{
		int[] clear, faild;
		GameObject[] display;
		St04_Input pad = Keypad(typeof(St04_Input), "10006", false, out clear, out faild, out display);
		pad.tenkey_obj = Sprites(9, "Key");
		foreach (int d in new[] { 3, 2, 0, 0, 7 }) pad.TenkeyInput(d);
		Assert.Equal(4, pad.input_cnt);
		Assert.Equal(4, Lit(display));
		pad.TenkeyInput(100);
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		pad.TenkeyInput(101);
		foreach (int d in new[] { 8, 1, 5, 100 }) pad.TenkeyInput(d);
		Assert.Equal(1, clear[0]);
		Assert.All(pad.tenkey_obj, k => Assert.False(k.GetComponent<Collider>().enabled));
		Assert.All(display, d => Assert.True(d.GetComponent<Collider>().enabled));
	}

	static readonly Color[] colors = { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
	static readonly Vector3[] places = { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) };

	/// <summary>Two pieces of three states each, answer "21", autocheck on.</summary>
	static dynamic Toggle(Type type, int mode, out GameObject[] pieces, out int[] clear)
	{
		GameObject root = Make("Toggle");
		root.SetActive(false);
		dynamic toggle = root.AddComponent(type);
		pieces = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			pieces[i] = Make("Piece" + i, root, typeof(SpriteController), typeof(Collider));
			SpriteController sc = pieces[i].GetComponent<SpriteController>();
			Set(sc, "unity_sprite", pieces[i].GetComponent<SpriteRenderer>());
			for (int s = 0; s < 3; s++) sc.sprites.Add(new Sprite { name = "state" + s });
		}
		Set(toggle, "mode", Enum.ToObject(type.GetField("mode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType, mode));
		Set(toggle, "input_objs", pieces);
		Set(toggle, "change_color", colors);
		Set(toggle, "change_transform", places);
		toggle.answer_text = "21";
		toggle.input_max = 3;
		toggle.autocheck = true;
		clear = Count(toggle, "clear");
		root.SetActive(true);
		Engine.Frame();
		return toggle;
	}

	static object Look(GameObject piece, int mode)
	{
		switch (mode)
		{
			case 0: return piece.GetComponent<SpriteRenderer>().sprite?.name;
			case 1: return piece.GetComponent<SpriteRenderer>().color;
			case 2: return piece.transform.localPosition;
			default: return piece.transform.localEulerAngles;
		}
	}

	static object Expected(int state, int mode)
	{
		return mode == 0 ? "state" + state : mode == 1 ? colors[state] : (object)places[state];
	}

	public static IEnumerable<object[]> ToggleCases()
	{
		foreach (Type t in new[] { typeof(Gimmic_ToggleObject), typeof(St02_Input), typeof(St06_Input_01), typeof(St06_Input_02), typeof(St08_Input_02) })
			for (int mode = 0; mode < 4; mode++) yield return new object[] { t, mode };
	}

	[Theory]
	[MemberData(nameof(ToggleCases))]
	public void TogglePiecesStepWrapClearAndReset(Type type, int mode)
	{
		GameObject[] pieces;
		int[] clear;
		dynamic toggle = Toggle(type, mode, out pieces, out clear);
		foreach (int p in new[] { 0, 0, 0, 0 }) toggle.ToggleInput(p);
		Assert.Equal(1, ((int[])toggle.input_num)[0]);
		Assert.Equal(Expected(1, mode), Look(pieces[0], mode));
		toggle.ToggleInput(0);
		toggle.ToggleInput(1);
		Assert.Equal(1, clear[0]);
		Assert.All(pieces, p => Assert.False(p.GetComponent<Collider>().enabled));
		toggle.ToggleInput(100);
		bool once = type == typeof(St02_Input) || type == typeof(St06_Input_02) || type == typeof(St08_Input_02);
		Assert.Equal(once ? 1 : 2, clear[0]);

		toggle.ToggleInput(101);
		Assert.Equal(new[] { 0, 0 }, (int[])toggle.input_num);
		Assert.Equal(mode == 0 ? Expected(2, mode) : Expected(0, mode), Look(pieces[0], mode));
	}

	[Fact]
	public void KeyboardsTrimTheEntryAndClearOrResetTheLabel()
	{
		GameObject label = Make("Label", null, typeof(UILabel), typeof(UIInput));
		Gimmic_Keyboard ngui = Make("Keyboard", null, typeof(Gimmic_Keyboard)).GetComponent<Gimmic_Keyboard>();
		ngui.input_label = label.GetComponent<UILabel>();
		ngui.init_text = "type here";
		ngui.answer_text = new[] { "KEY", "door" };
		int[] clear = Count(ngui, "clear"), faild = Count(ngui, "faild");
		label.GetComponent<UIInput>().value = "doo";
		ngui.TextInput("doo\n");
		ngui.TextCheck();
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		Assert.Equal("type here", label.GetComponent<UILabel>().text);
		Assert.Equal("", label.GetComponent<UIInput>().value);
		ngui.TextInput("door \u3000\n");
		ngui.TextCheck();
		Assert.Equal(1, clear[0]);

		Gimmic_Keyboard2 ui = Make("Keyboard2", null, typeof(Gimmic_Keyboard2)).GetComponent<Gimmic_Keyboard2>();
		ui.input_label = Make("Text", null, typeof(Text)).GetComponent<Text>();
		ui.init_text = "type here";
		ui.answer_text = new[] { "KEY" };
		int[] clear2 = Count(ui, "clear"), faild2 = Count(ui, "faild");
		ui.input_label.text = "key ";
		ui.TextCheck();
		Assert.Equal(new[] { 0, 1 }, new[] { clear2[0], faild2[0] });
		Assert.Equal("type here", ui.input_label.text);
		ui.input_label.text = "KEY\u3000\n";
		ui.TextInput("");
		Assert.Equal("KEY", ui.input_label.text);
		ui.TextCheck();
		Assert.Equal(1, clear2[0]);
	}

	/// <summary>A draggable piece at (0,-1) and two slots at (0,1) and (3,1) that want it in the second, wired before they wake.</summary>
	static Gimmic_DragObject DragPuzzle(out GameObject piece, out int[] clear, out int[] faild)
	{
		GameObject root = Make("Puzzle");
		root.SetActive(false);
		GameObject egg = piece = Make("Egg", root, typeof(SpriteRenderer), typeof(Collider), typeof(DragMoveObject), typeof(UnityEventTrigger));
		piece.transform.localPosition = new Vector3(0f, -1f, 0f);
		DragMoveObject move = piece.GetComponent<DragMoveObject>();
		move.limit_on = true;
		move.limit_min = new Vector3(-1f, -1f, 0f);
		move.limit_max = new Vector3(4f, 1f, 0f);
		Gimmic_DragObject drag = Make("Drag", root, typeof(Gimmic_DragObject)).GetComponent<Gimmic_DragObject>();
		drag.set_space = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject slot = drag.set_space[i] = Make("Slot" + i, root, typeof(Collider), typeof(UnityPhysicsTrigger), typeof(DragMagnet));
			slot.transform.localPosition = new Vector3(i * 3f, 1f, 0f);
			slot.GetComponent<Collider>().enabled = false;
			slot.GetComponent<DragMagnet>().targets = new[] { piece };
			Set(slot.GetComponent<UnityPhysicsTrigger>(), "target", new List<GameObject> { piece });
		}
		drag.answer_text = "1";
		drag.autocheck = true;
		UnityEventTrigger trigger = piece.GetComponent<UnityEventTrigger>();
		Event(trigger, "On_Press").AddListener(() => drag.Event_ObjectPress(egg));
		Event(trigger, "On_Release").AddListener(drag.Event_ObjectRelease);
		clear = Count(drag, "clear");
		faild = Count(drag, "faild");
		root.SetActive(true);
		Point(piece, 0f, -1f);
		Press();
		Assert.All(drag.set_space, s => Assert.True(s.GetComponent<Collider>().enabled));
		return drag;
	}

	[Fact]
	public void PieceDraggedOverOneSlotOntoTheOtherSnapsThereAndIsChecked()
	{
		Gimmic_DragObject drag = DragPuzzle(out GameObject piece, out int[] clear, out int[] faild);
		Point(piece, 0f, 5f);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, 1f, 0f), piece.transform.localPosition);
		Point(piece, 2.8f, 0.8f);
		Engine.Frame();
		Release();
		Assert.Equal(0, clear[0]);
		Engine.Frame();
		Assert.Equal(new Vector3(3f, 1f, 0f), piece.transform.localPosition);
		Assert.Equal(new[] { 1, 0 }, new[] { clear[0], faild[0] });
		Assert.Equal("", drag.set_space[0].GetComponent<UnityPhysicsTrigger>().object_name);
		Assert.True(drag.set_space[0].GetComponent<Collider>().enabled);
		Assert.False(drag.set_space[1].GetComponent<Collider>().enabled);
	}

	[Fact]
	public void PieceDroppedAwayFromEverySlotStaysAndFails()
	{
		Gimmic_DragObject drag = DragPuzzle(out GameObject piece, out int[] clear, out int[] faild);
		Point(piece, 1.5f, 0.5f);
		Engine.Frame();
		Release();
		Engine.Frame();
		Assert.Equal(new Vector3(1.5f, 0.5f, 0f), piece.transform.localPosition);
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		Assert.All(drag.set_space, s => Assert.True(s.GetComponent<Collider>().enabled));
	}

	[Fact]
	public void SpriteControllerSwapsByNameAndIndex()
	{
		GameObject g = Make("Swap");
		g.SetActive(false);
		SpriteController sc = g.AddComponent<SpriteController>();
		Set(sc, "unity_sprite", g.GetComponent<SpriteRenderer>());
		sc.sprites.AddRange(new[] { new Sprite { name = "open" }, new Sprite { name = "shut" } });
		g.SetActive(true);
		sc.Change("shut");
		Assert.Equal(new object[] { "shut", 1 }, new object[] { sc.GetNowSprite(), sc.GetNowSpriteNum() });
		sc.ChangeNum(0);
		Assert.Equal("open", sc.GetNowSprite());
		sc.Change("broken");
		Assert.Contains("Error: broken is not.", Engine.log);
		Assert.Equal("open", sc.GetNowSprite());
		g.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "other" };
		Assert.Equal(-1, sc.GetNowSpriteNum());
	}
}
