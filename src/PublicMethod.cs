/// <summary>
/// Helpers shared by the game's scripts.
/// </summary>
public static class PublicMethod
{
	public static string StringBuild(params string[] parts)
	{
		return string.Concat(parts);
	}
}
