/*
 * Drives the dialogue components through the scene test base. The constructor builds a text
 * component, a label and a three-entry TextEvent, and these feed the scroll, skip and export
 * tests. The character test wires a UI_Character by hand with two set-ups and checks placement,
 * tinting, hiding and names. Timed checks advance the clock with Engine.Run and read the label
 * between steps, so each asserted string depends on how far that run reaches.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DialogueTests : SceneTest
{
	/// <summary>
	/// Tags are read as pairs of target, then tag code, so callers pass an even number of strings
	/// after the speaker.
	/// </summary>
	static TextParameter Line(string text, Character who, params string[] tags)
	{
		TextParameter p = new TextParameter { text = text, character = who };
		for (int i = 0; i < tags.Length; i += 2) p.tags.Add(new TextParameter.Tag { target = tags[i], tag_code = tags[i + 1] });
		return p;
	}

	/// <summary>
	/// xUnit makes a new instance for each test, so these objects and the three entries are rebuilt
	/// every time and no test sees another's scroll.
	/// </summary>
	UI_Text text;
	UILabel label;
	TextEvent talk;

	public DialogueTests()
	{
		text = Make("Text", null, typeof(UI_Text)).GetComponent<UI_Text>();
		label = Make("Label", null, typeof(UILabel)).GetComponent<UILabel>();
		talk = ScriptableObject.CreateInstance<TextEvent>();
		talk.event_name = "Talk";
		// Entry 0 gives "red" a colour code and "slow" a wait code. Its last target, "x", is not
		// in the text, and the scroll test expects that pair to end up in text_gimmic as "door".
		talk.parameters.Add(Line("Hi red\nbye slow", Character.dog, "red", "[ff0000]", "slow", "[w0.1]", "x", "door"));
		talk.parameters.Add(Line("Next", Character.Default));
		// Entry 2 has a single target containing a slash, and the scroll at index 2 expects only
		// the "red" of "red car" to be wrapped, not the one in "red cap".
		talk.parameters.Add(Line("a red cap/red car", Character.System, "red/red car", "[00ff00]"));
	}

	[Fact]
	public void ScrollWritesACharacterAFrameWithTagsWholeAndWaitsUnseen()
	{
		text.StartCoroutine(text.TextScrollShow(label, talk, 0));
		Assert.Equal("door", text.text_gimmic);
		Assert.Equal("H", label.text);
		// 0.06 s adds three visible characters to the "H" shown at once, and the colour code goes
		// in whole as soon as the first letter of "red" appears.
		Engine.Run(0.06f);
		Assert.Equal("Hi [ff0000]r", label.text);
		Engine.Run(0.14f);
		Assert.Equal("Hi [ff0000]red[-]\nbye s", label.text);
		// The wait code on "slow" pauses output after its "s", so a further 0.08 s adds nothing.
		Engine.Run(0.08f);
		Assert.Equal("Hi [ff0000]red[-]\nbye s", label.text);
		Engine.Run(0.5f);
		Assert.Equal("Hi [ff0000]red[-]\nbye slow", label.text);
		Assert.True(text.text_completed);

		// An entry whose '[' opens no known tag is appended, and it must come out as plain text
		// once scrolled.
		talk.parameters.Add(Line("a [b", Character.Default));
		text.StartCoroutine(text.TextScrollShow(label, talk, 3));
		Engine.Run(0.2f);
		Assert.Equal("a [b", label.text);
	}

	[Fact]
	public void ANewScrollStopsTheOldAndSkipShowsTheWholeEntry()
	{
		text.StartCoroutine(text.TextScrollShow(label, talk, 0));
		Engine.Run(0.04f);
		// A second scroll started over a running one replaces it, and text_gimmic is empty again
		// because entry 2 has no unmatched tag.
		text.StartCoroutine(text.TextScrollShow(label, talk, 2));
		Assert.Equal("", text.text_gimmic);
		Engine.Run(1f);
		Assert.Equal("a red cap/[00ff00]red[-] car", label.text);

		text.StartCoroutine(text.TextScrollShow(label, talk, 0));
		Engine.Run(0.04f);
		// Skipping during a scroll writes the whole entry with its closing tags and marks it
		// completed; the later run must not let the old scroll overwrite it.
		text.TextSkipShow(label, talk, 0);
		Engine.Run(1f);
		Assert.Equal("Hi [ff0000]red[-]\nbye slow", label.text);
		Assert.True(text.text_completed);
	}

	[Fact]
	public void ExportWritesEachSpeakerAndBlankLinesForDefault()
	{
		talk.TextExport();
		string written = File.ReadAllText(Path.Combine(Application.dataPath, "Talk.txt"));
		// The file is named after event_name and put under Application.dataPath. Each speaker's
		// name heads their lines, and the Default entry "Next" adds only blank lines, without its
		// text.
		Assert.Equal("dog:\nHi red\nbye slow\n\n\n\n\n\nSystem:\na red cap/red car\n\n" + System.Environment.NewLine, written);
	}

	[Fact]
	public void CharactersShowOnTheirSideHideAndAreNamed()
	{
		GameObject ui = Make("Chara");
		// The root stays inactive while it is wired, so the component starts only once its sprites
		// and setting list are filled.
		ui.SetActive(false);
		UI_Character chara = ui.AddComponent<UI_Character>();
		chara.chara_left = Make("Left", ui, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		chara.chara_right = Make("Right", ui, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		chara.chara_center = Make("Center", ui, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		chara.chara_left.enabled = chara.chara_right.enabled = chara.chara_center.enabled = false;
		GameObject coins = Make("Coins", ui);
		coins.SetActive(false);
		UI2DSprite dog = Make("Dog", ui, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		UI2DSprite coin = Make("Coin", coins, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		dog.gameObject.SetActive(false);
		dog.localSize = new Vector2(300f, 500f);
		coin.localSize = new Vector2(301f, 200f);
		GameObject face = Make("Face", dog.gameObject);
		NGUISpriteController faces = face.AddComponent<NGUISpriteController>();
		Set(faces, "unity_sprite", face.GetComponent<UI2DSprite>());
		faces.sprites.AddRange(new[] { new Sprite { name = "dog_normal" }, new Sprite { name = "dog_smile" } });
		chara.setting.Add(new UI_Character.Character { name = "犬", sprite2d = dog, tag = SelectCharacter.dog_smile });
		chara.setting.Add(new UI_Character.Character { name = "小銭1", sprite2d = coin, tag = SelectCharacter.coin_01_talk });
		ui.SetActive(true);

		chara.CharacterShow(SelectCharacter.dog_smile, "Right");
		// On the right, both anchors are relative to 1 and the 300-wide sprite spans -300 to 0.
		// Its hidden object is switched on, and its face changes to the sprite named after the
		// tag.
		Assert.Equal(new object[] { 1f, 1f, -300, 0, true, "dog_smile" }, new object[] { dog.leftAnchor.relative, dog.rightAnchor.relative, dog.leftAnchor.absolute, dog.rightAnchor.absolute, dog.gameObject.activeSelf, faces.GetNowSprite() });
		chara.CharacterShow(SelectCharacter.dog_smile, "Left");
		Assert.Equal(new object[] { 0f, 0, 300 }, new object[] { dog.leftAnchor.relative, dog.leftAnchor.absolute, dog.rightAnchor.absolute });
		chara.CharacterShow(SelectCharacter.coin_01_talk, "Center");
		// The 301-wide coin is centred at -150 to 150, which is half its width cut to a whole
		// number. Its inactive parent "Coins" is turned on too.
		Assert.Equal(new object[] { 0.5f, -150, 150, true }, new object[] { coin.leftAnchor.relative, coin.leftAnchor.absolute, coin.rightAnchor.absolute, coins.activeSelf });

		coin.color = new Color(0.5f, 0.5f, 0.5f);
		// "TextOnly" leaves the grey tint in place, while "None" sets red back to 1.
		chara.CharacterShow(SelectCharacter.coin_01_talk, "TextOnly");
		Assert.Equal(0.5f, coin.color.r);
		chara.CharacterShow(SelectCharacter.coin_01_talk, "None");
		Assert.Equal(1f, coin.color.r);

		// Hiding "left" hides the dog, which was last placed on the left, and leaves the centred
		// coin shown.
		chara.CharacterHide("left");
		Assert.Equal(new[] { false, true }, new[] { dog.gameObject.activeSelf, coin.gameObject.activeSelf });
		chara.CharacterHide("all");
		Assert.False(coin.gameObject.activeSelf);
		// A tag with no entry in the setting list gives an empty name.
		Assert.Equal(new[] { "犬", "" }, new[] { chara.CharacterName(SelectCharacter.dog_smile), chara.CharacterName(SelectCharacter.man_cry) });
	}
}
