/// <summary>
/// Where the game's server is. A setting: a run or a test points it at its own server.
/// </summary>
public static class ServerExamination
{
	public static string BaseURL = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";
}
