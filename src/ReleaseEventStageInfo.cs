using System;
using System.Collections.Generic;

/// <summary>
/// A stage of a release event (EventTypeNN/getStageList, or a type's boss stage): its area, what
/// it costs (stamina_type 9 hearts, 4 soundoll), its clear and challenge conditions, the user's best
/// score and badges on it, and when it is on show.
/// </summary>
public class ReleaseEventStageInfo : StageInfoBase
{
	public const int STAMINA_TYPE_HEART = 9;
	public const int STAMINA_TYPE_SOUNDOLL = 4;

	public int area_id;
	public int challenge_id;
	public int challengeType;
	public int challengePoint;
	public int stamina_type;
	public int use_stamina;
	public bool mastercombo_flg;
	public bool fullcombo_flg;
	public bool firstChallengeClear_flag;
	public DateTime start_date = DateTime.MinValue;
	public DateTime end_date = DateTime.MaxValue;

	/// <summary>
	/// The play modes the stage is played in (badges on its jacket), by name.
	/// </summary>
	public Dictionary<string, bool> otoGameModeDict = new Dictionary<string, bool>();

	/// <summary>
	/// The event type the stage is played in.
	/// </summary>
	public new EventTypeInfo.EVENT_TYPE event_type
	{
		get { return (EventTypeInfo.EVENT_TYPE)base.event_type; }
		set { base.event_type = (int)value; }
	}

	public void setStageOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "event_stage_id");
		stage_type = (STAGE_TYPE)Utility.changeIntItem(in_data, "stage_type", (int)STAGE_TYPE.EVENT);
		SetStageData(in_data);
	}

	/// <summary>
	/// Its event type's boss stage (setBossStageOne), whatever stage_type its pages give it later.
	/// </summary>
	public bool isBossStage;

	/// <summary>
	/// A boss stage (event_enemy_stage_id).
	/// </summary>
	public void setBossStageOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "event_enemy_stage_id");
		stage_type = STAGE_TYPE.EVENT_BOSS_APPEAR;
		isBossStage = true;
		SetStageData(in_data);
	}

	void SetStageData(Dictionary<string, object> in_data)
	{
		area_id = Utility.changeIntItem(in_data, "event_area_id");
		name = Utility.changeStringItem(in_data, "stage_name");
		music_id = Utility.changeIntItem(in_data, "music_id");
		music_title = Utility.changeStringItem(in_data, "music_title");
		band_id = Utility.changeIntItem(in_data, "band_id");
		attribute = Utility.changeIntItem(in_data, "zokusei_id");
		track_number = Utility.changeIntItem(in_data, "track_number");
		stage_soul = Utility.changeIntItem(in_data, "stage_soul");
		stage_status = Utility.changeIntItem(in_data, "stage_status", 1);
		boss_id = Utility.changeIntItem(in_data, "enemy_id");
		challenge_id = Utility.changeIntItem(in_data, "challenge_id");
		clearType = Utility.changeIntItem(in_data, "clear_type");
		clearPoint = Utility.changeIntItem(in_data, "clear_point");
		challengeType = Utility.changeIntItem(in_data, "challenge_type");
		challengePoint = Utility.changeIntItem(in_data, "challenge_point");
		stamina_type = Utility.changeIntItem(in_data, "stamina_type", STAMINA_TYPE_HEART);
		use_stamina = Utility.changeIntItem(in_data, "use_stamina");
		max_score = Utility.changeIntItem(in_data, "max_score");
		image_id = Utility.changeIntItem(in_data, "image_id");
		isCleard = Utility.changeIntItem(in_data, "clear_flg") == 1;
		mastercombo_flg = Utility.changeIntItem(in_data, "mastercombo_flg") == 1;
		fullcombo_flg = Utility.changeIntItem(in_data, "fullcombo_flg") == 1;
		firstChallengeClear_flag = Utility.changeIntItem(in_data, "first_clear_flg") == 1;
		string start = Utility.changeStringItem(in_data, "start_date");
		string end = Utility.changeStringItem(in_data, "end_date");
		if (!string.IsNullOrEmpty(start)) start_date = DateTime.Parse(start);
		if (!string.IsNullOrEmpty(end)) end_date = DateTime.Parse(end);
		Dictionary<string, object> modes;
		if (Utility.CheckAndGetDictinaryData(in_data, "oto_game_mode", out modes))
		{
			foreach (KeyValuePair<string, object> mode in modes)
			{
				otoGameModeDict[mode.Key] = Utility.changeIntItem(mode.Value) == 1;
			}
		}
	}

	/// <summary>
	/// On show now (server time).
	/// </summary>
	public bool StageOnDisplay()
	{
		return StageOnDisplay(DateTime.Now.Add(UserData.seaver_date_diff));
	}

	public bool StageOnDisplay(DateTime in_now)
	{
		return start_date <= in_now && in_now < end_date;
	}

	/// <summary>
	/// 1 when the user can pay for a play, -1 when hearts are short, -2 when soundoll is short.
	/// </summary>
	public int IsStagePlayOK()
	{
		if (stamina_type == STAMINA_TYPE_HEART && UserData.stamina < use_stamina) return -1;
		if (stamina_type == STAMINA_TYPE_SOUNDOLL && UserData.soundoll < use_stamina) return -2;
		return 1;
	}

	/// <summary>
	/// The number of the stage's pictures (its button, its roulette's back).
	/// </summary>
	public int image_id;

	public ReleaseEventStageInfo()
	{
	}

	public ReleaseEventStageInfo(Dictionary<string, object> in_data)
	{
		setStageOne(in_data);
	}
}
