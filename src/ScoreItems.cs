using System.Collections.Generic;

/// <summary>
/// The event points a play got ("point_list"): for clearing, the grade, the combo and the
/// difficulty, the play's total, and the points still needed to open the next area.
/// </summary>
public class ScoreItems
{
	public int clearPoint;
	public int rankPoint;
	public int comboPoint;
	public int difficultyPoint;
	public int playScpre;
	public int next_area_point;

	public ScoreItems()
	{
	}

	/// <summary>
	/// Reads clear_point, rank_point, combo_point, difficulty_point, play_point and next_area_point.
	/// </summary>
	public ScoreItems(Dictionary<string, object> in_data)
	{
		clearPoint = Utility.changeIntItem(in_data, "clear_point");
		rankPoint = Utility.changeIntItem(in_data, "rank_point");
		comboPoint = Utility.changeIntItem(in_data, "combo_point");
		difficultyPoint = Utility.changeIntItem(in_data, "difficulty_point");
		playScpre = Utility.changeIntItem(in_data, "play_point");
		next_area_point = Utility.changeIntItem(in_data, "next_area_point");
	}
}
