using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One line of a TextEvent: its text, the tags that mark parts of it, and who speaks it.
/// </summary>
[System.Serializable]
public class TextParameter
{
	public string text;
	public List<Tag> tags = new List<Tag>();
	public Character character;

	/// <summary>
	/// target is the text the tag applies to ("a/b": "a" only inside "b"); tag_code is markup such
	/// as "[ff0000]" or "[w0.5]", or a gimmick name when it has no '['.
	/// </summary>
	[System.Serializable]
	public class Tag
	{
		public string target;
		public string tag_code;
	}
}

// 話し手。Default is 0, the value of an unset field: a line with no speaker.
public enum Character
{
	Default,
	System,
	Unknown,
	scissors,
	bill,
	coin_01,
	coin_02,
	hato,
	dog,
	woman,
	man
}
