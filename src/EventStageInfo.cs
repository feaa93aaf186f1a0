using System;
using System.Collections.Generic;

/// <summary>
/// A stage of an old weekend or weekday event (event/getEventData): its music, difficulty and boss;
/// it is listed while open (open_flg) and played in its time (start_date to end_date, server time).
/// </summary>
public class EventStageInfo : StageInfo
{
	bool open_flg;
	DateTime start_date = DateTime.MinValue;
	DateTime end_date = DateTime.MaxValue;

	public EventStageInfo(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "stage_id");
		name = Utility.changeStringItem(in_data, "stage_name");
		music_id = Utility.changeIntItem(in_data, "music_id");
		stage_difficult = Utility.changeIntItem(in_data, "stage_difficult");
		boss_id = Utility.changeIntItem(in_data, "enemy_id");
		open_flg = Utility.changeIntItem(in_data, "open_flg") == 1;
		string start = Utility.changeStringItem(in_data, "start_date");
		string end = Utility.changeStringItem(in_data, "end_date");
		if (start != string.Empty) start_date = Utility.changeDateTime(start);
		if (end != string.Empty) end_date = Utility.changeDateTime(end);
	}

	/// <summary>
	/// The stage is listed.
	/// </summary>
	public bool checkOpenFlg()
	{
		return open_flg;
	}

	/// <summary>
	/// The stage can be played now.
	/// </summary>
	public bool checkTouchFlg()
	{
		DateTime now = DateTime.Now.Add(UserData.seaver_date_diff);
		return open_flg && start_date <= now && now < end_date;
	}

	/// <summary>
	/// The stage as it is played, by its music's band.
	/// </summary>
	public StageInfo toStage()
	{
		StageInfo stage = new StageInfo();
		stage.id = id;
		stage.name = name;
		stage.music_id = music_id;
		stage.band_id = MusicData.getBandID(music_id);
		stage.stage_difficult = stage_difficult;
		stage.boss_id = boss_id;
		return stage;
	}
}
