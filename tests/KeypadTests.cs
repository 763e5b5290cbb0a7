/*
 * Checks the stage 07 keypad: each digit lights one display and is added to input_text. With
 * autocheck on, the fourth digit checks the code "0713". A wrong code fires faild and clears the
 * text and displays, while the right one fires clear and leaves all four lit.
 */
using UnityEngine;
using Xunit;

public class KeypadTests : SceneTest
{
	[Fact]
	public void St07KeypadLightsDigitsClearsOnTheCodeAndResetsOnAWrongOne()
	{
		// The root stays inactive until the pad's fields are set.
		GameObject root = Make("Keypad");
		root.SetActive(false);
		St07_Input pad = root.AddComponent<St07_Input>();
		pad.display_num = Sprites(4, "Display", root);
		foreach (GameObject d in pad.display_num) d.GetComponent<SpriteRenderer>().enabled = false;
		pad.answer_text = "0713";
		pad.input_max = 4;
		pad.autocheck = true;
		int[] clear = Count(pad, "clear"), faild = Count(pad, "faild");
		root.SetActive(true);

		foreach (int d in new[] { 1, 2 }) pad.TenkeyInput(d);
		Assert.Equal(2, Lit(pad.display_num));
		Assert.Equal("12", pad.input_text);
		foreach (int d in new[] { 3, 4 }) pad.TenkeyInput(d);
		Assert.Equal(new[] { 0, 1 }, new[] { clear[0], faild[0] });
		Assert.Equal(0, Lit(pad.display_num));
		Assert.Equal("", pad.input_text);

		foreach (int d in new[] { 0, 7, 1, 3 }) pad.TenkeyInput(d);
		Assert.Equal(new[] { 1, 1 }, new[] { clear[0], faild[0] });
		Assert.Equal(4, Lit(pad.display_num));
	}
}
