/// <summary>
/// Where the game's server is: a setting, which a run or a test points at its own server.
/// </summary>
public static class ServerExamination
{
	public static string BaseURL = string.Empty;
}
