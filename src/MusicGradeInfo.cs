using System.Collections.Generic;

/// <summary>
/// One row of the music grade master (m_music_grade): a chart (music and track), its difficulty,
/// and the scores that reach each grade above the first.
/// </summary>
public class MusicGradeInfo
{
	public MusicGradeInfo(Dictionary<string, object> in_data)
	{
		music_id = Utility.changeIntItem(in_data, "music_id");
		track_number = Utility.changeIntItem(in_data, "truck_number");
		difficulty_id = Utility.changeIntItem(in_data, "difficulty_id");
		grade_scores = new int[GRADE_SCORE_COUNT];
		for (int i = 0; i < GRADE_SCORE_COUNT; i++)
		{
			grade_scores[i] = Utility.changeIntItem(in_data, "grade_score_" + (i + 1));
		}
	}

	/// <summary>
	/// Grades 2 to 6 each need a score.
	/// </summary>
	public const int GRADE_SCORE_COUNT = 5;

	public int music_id;
	public int track_number;
	public int difficulty_id;
	public int[] grade_scores;
}
