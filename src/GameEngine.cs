/// <summary>
/// The game's state that outlives a scene.
/// </summary>
public static class GameEngine
{
	// The current stage's number, -1 outside a stage.
	public static int stage_num = -1;
}
