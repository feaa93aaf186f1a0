/// <summary>
/// The stage the player has chosen to play, and the event and event kind it was chosen in.
/// </summary>
public static class SelectStageData
{
	public static StageInfoBase stage;
	public static EventInfo eventInfo;
	public static int selected_event_type;

	public enum DISP_MENU
	{
		NONE,
		EPISODE_EVENT,
	}

	/// <summary>
	/// The band chosen to play (the band select starts on it).
	/// </summary>
	public static int band_id = 1;

	/// <summary>
	/// The menu to show when the main menu opens again.
	/// </summary>
	public static DISP_MENU nextDispMenu;

	/// <summary>
	/// How the stage is played: empty for a normal play, "roulette" for a stage the roulette chose.
	/// </summary>
	public static string stage_mode = string.Empty;
}
