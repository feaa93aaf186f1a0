using System.Collections.Generic;

/// <summary>
/// A stage of a tour area: the stage master's row (tour_stage_id, its area, music, track,
/// difficulty, stamina, clear and challenge conditions) and the user's state in "user_data"
/// (open, new, cleared, best grade and score).
/// </summary>
public class TourStageInfo : StageInfoBase
{
	public int area_id;
	public int spot_id;
	public int next_id;
	public int sort_id;
	public int useStm;
	public int challengeType;
	public int challengePoint;

	public bool isOpen;
	public bool isNew;
	public int maxGrade;

	/// <summary>
	/// The last stage of its area (the boss stage).
	/// </summary>
	public bool isAreaLastStage;

	/// <summary>
	/// Its place in the list shown, counted from the oldest stage.
	/// </summary>
	public int branch_number;

	public TourStageInfo()
	{
	}

	public TourStageInfo(Dictionary<string, object> in_master)
	{
		setStageOneByMaster(in_master);
	}

	public void setStageOneByMaster(Dictionary<string, object> in_master)
	{
		id = Utility.changeIntItem(in_master, "tour_stage_id");
		name = Utility.changeStringItem(in_master, "tour_stage_name");
		area_id = Utility.changeIntItem(in_master, "tour_area_id");
		next_id = Utility.changeIntItem(in_master, "next_tour_stage_id");
		music_id = Utility.changeIntItem(in_master, "music_id");
		band_id = Utility.changeIntItem(in_master, "band_id", MusicData.getBandID(music_id));
		track_number = Utility.changeIntItem(in_master, "truck_number");
		stage_difficult = Utility.changeIntItem(in_master, "difficulty");
		stage_status = Utility.changeIntItem(in_master, "stage_status", 1);
		stage_soul = Utility.changeIntItem(in_master, "soul");
		attribute = Utility.changeIntItem(in_master, "attribute");
		boss_id = Utility.changeIntItem(in_master, "boss_id");
		sort_id = Utility.changeIntItem(in_master, "sort_id");
		useStm = Utility.changeIntItem(in_master, "stamina");
		clearType = Utility.changeIntItem(in_master, "clear_type");
		clearPoint = Utility.changeIntItem(in_master, "clear_point");
		challengeType = Utility.changeIntItem(in_master, "challenge_type");
		challengePoint = Utility.changeIntItem(in_master, "challenge_point");
		stage_type = STAGE_TYPE.NORMAL;

		Dictionary<string, object> user;
		if (Utility.CheckAndGetDictinaryData(in_master, "user_data", out user))
		{
			isOpen = Utility.changeIntItem(user, "open_flg") == 1;
			isNew = Utility.changeIntItem(user, "new_flg") == 1;
			isCleard = Utility.changeIntItem(user, "clear_flg") == 1;
			new_stage_effect = Utility.changeIntItem(user, "new_effect_flg") == 1;
			maxGrade = Utility.changeIntItem(user, "max_grade");
			max_score = Utility.changeIntItem(user, "max_score");
		}
	}
}
