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

	// ---------------------------------------------------------------
	// A release event's stage
	// ---------------------------------------------------------------

	/// <summary>
	/// The release event played in, and the stage's challenge (its SP challenge or extra area).
	/// </summary>
	public static int event_id;
	public static int challenge_id;

	/// <summary>
	/// The stage is a boss stage of the boss appear type.
	/// </summary>
	public static bool isBossStage;

	/// <summary>
	/// How the area's stages are played: "floor", or "sp_challenge" in an extra area.
	/// </summary>
	public static string area_mode = string.Empty;

	/// <summary>
	/// The panel piece played, and the stage its roulette chose.
	/// </summary>
	public static int panelPieceId;
	public static int rouletteStageId;

	// ---------------------------------------------------------------
	// The stage's quest stage, event type and pictures
	// ---------------------------------------------------------------

	/// <summary>
	/// The quest stage chosen (0: a stage outside the quests).
	/// </summary>
	public static int stage_id;

	/// <summary>
	/// The event type of the stage played (selected_event_type).
	/// </summary>
	public static int event_type
	{
		get { return selected_event_type; }
		set { selected_event_type = value; }
	}

	/// <summary>
	/// The version of the event's pictures (its banner's).
	/// </summary>
	public static float version_id;

	// ---------------------------------------------------------------
	// The result of a play
	// ---------------------------------------------------------------

	/// <summary>
	/// The area the stage was played in.
	/// </summary>
	public static int area_id;

	/// <summary>
	/// The music to play when the stage select opens again.
	/// </summary>
	public static string bgmFileName = string.Empty;

	/// <summary>
	/// Forgets the stage chosen (after the tutorial's first live).
	/// </summary>
	public static void reset_SelectData()
	{
		stage = null;
		stage_id = 0;
		band_id = 1;
		stage_mode = string.Empty;
	}
}
