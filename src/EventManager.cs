/// <summary>
/// Static hub for seven parameterless game events. Each Trigger method raises its event only when
/// it has subscribers, so triggering with none does nothing. Handlers run synchronously in the
/// order they were added, on the caller's thread, and because the events are static they stay
/// registered across scenes until explicitly removed.
/// </summary>
public static class EventManager
{

	public delegate void GameEvent();
	
	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	public static event GameEvent Resume;
	public static event GameEvent Pause;
	public static event GameEvent Replay;
	public static event GameEvent Quit;
	public static event GameEvent GameNextLevel;
	
	public static void GameStartTrigger()
	{
		if (GameStart != null) {
			GameStart();
		}
	}
	
	public static void GameOverTrigger()
	{
		if (GameOver != null) {
			GameOver();
		}
	}
	
	public static void GamePauseTrigger()
	{ 
		if (Pause != null) {
			Pause();
		}
	}
	
	public static void GameResumeTrigger()
	{
		if (Resume != null) {
			Resume();
		}
	}
	
	public static void GameQuitTrigger()
	{
		if (Quit != null) {
			Quit ();
		}
	}
	
	public static void GameNextLevelTrigger()
	{
		if (GameNextLevel != null) {
			GameNextLevel();
		}
	}
	
	public static void GameReplayTrigger()
	{
		if (Replay != null) {
			Replay();
		}
	}
}
