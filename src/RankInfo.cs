using System.Collections.Generic;

/// <summary>
/// The scores a stage's grades need (quest/getStageOne): a score above one gets that grade.
/// </summary>
public class RankInfo
{
	public int score_grade_ss;
	public int score_grade_s;
	public int score_grade_a;
	public int score_grade_b;
	public int score_grade_c;

	/// <summary>
	/// Reads score_grade_ss, score_grade_s, score_grade_a, score_grade_b and score_grade_c.
	/// </summary>
	public void setRank(Dictionary<string, object> in_stage)
	{
		score_grade_ss = Utility.changeIntItem(in_stage, "score_grade_ss");
		score_grade_s = Utility.changeIntItem(in_stage, "score_grade_s");
		score_grade_a = Utility.changeIntItem(in_stage, "score_grade_a");
		score_grade_b = Utility.changeIntItem(in_stage, "score_grade_b");
		score_grade_c = Utility.changeIntItem(in_stage, "score_grade_c");
	}
}
