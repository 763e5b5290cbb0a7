using UnityEngine;

namespace Act
{
	/// <summary>
	/// The device's layout offsets ("tool_top", "tool_bottom", "tool_bottom_ipad"), kept in PlayerPrefs.
	/// </summary>
	public static class ActData
	{
		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key, 0);
		}
	}
}
