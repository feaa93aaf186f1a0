/// <summary>
/// What every stage has: its kind, the event kind it belongs to, the band that plays it, its music
/// and chart, soul, track, difficulty, and the user's clear state.
/// </summary>
public class StageInfoBase
{
	public enum STAGE_TYPE
	{
		NORMAL = 1,
		TRAINING,
		EVENT,
		EVENT_MUSIC,
		EVENT_SCORE,
		EVENT_BOSS_APPEAR,
		EVENT_SP_CHALLENGE,
		PANEL_EVENT,
		POINT_RENEW,
		BOSS_RENEW,
		BOX_GACHA,
		ANIME_ONAIR,
	}

	public int id;
	public string name;
	public STAGE_TYPE stage_type = STAGE_TYPE.NORMAL;
	public int event_type;
	public int band_id;
	public int music_id;
	public string bpm_file_path;
	public float beat_speed = 1.0f;
	public int stage_soul;
	public int track_number;
	public int stage_difficult;
	public int clearType;
	public int clearPoint;

	/// <summary>
	/// 1 normal, 2 hard, 3 boss, 4 extra (the difficulty sprite is picked by it).
	/// </summary>
	public int stage_status = 1;

	/// <summary>
	/// The attribute whose soul counts on this stage (a training stage takes its band's).
	/// </summary>
	public int attribute;

	public bool isCleard;

	public bool checkStageClear()
	{
		return isCleard;
	}

	/// <summary>
	/// The music's title as the stage names it, and the boss of the stage (0: none).
	/// </summary>
	public string music_title = string.Empty;
	public int boss_id;

	/// <summary>
	/// The stage_status of a stage a roulette chose: a play with its challenge, or a boss battle.
	/// </summary>
	public enum TOUR_TYPE
	{
		ONE_PLAY = 2,
		BOSS_BATTLE = 3,
	}

	/// <summary>
	/// The user's best score on the stage, and whether the stage was just opened (its list shows it new).
	/// </summary>
	public int max_score;
	public bool new_stage_effect;
}
