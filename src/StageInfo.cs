using System.Collections.Generic;

/// <summary>
/// A stage played as a quest stage (a quest's stages, an old event's stage to play; quest/getQuest, a play's
/// "stage_result"), with the user's full and master combo.
/// </summary>
public class StageInfo : StageInfoBase
{
	public bool fullcombo_flg;
	public bool mastercombo_flg;

	/// <summary>
	/// Reads stage_id, music_id, track_number, stage_status, clear_point, enemy_id, max_score,
	/// clear_flg, fullcombo_flg and mastercombo_flg.
	/// </summary>
	public void setStageOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "stage_id");
		music_id = Utility.changeIntItem(in_data, "music_id");
		track_number = Utility.changeIntItem(in_data, "track_number");
		stage_status = Utility.changeIntItem(in_data, "stage_status", 1);
		clearPoint = Utility.changeIntItem(in_data, "clear_point");
		boss_id = Utility.changeIntItem(in_data, "enemy_id");
		max_score = Utility.changeIntItem(in_data, "max_score");
		isCleard = Utility.changeIntItem(in_data, "clear_flg") == 1;
		fullcombo_flg = Utility.changeIntItem(in_data, "fullcombo_flg") == 1;
		mastercombo_flg = Utility.changeIntItem(in_data, "mastercombo_flg") == 1;
	}
}
