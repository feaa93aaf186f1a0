using System.Collections.Generic;

/// <summary>
/// One row of the music grade master (m_music_grade).
/// </summary>
public class MusicGradeInfo
{
	public int music_grade_id;

	public MusicGradeInfo(Dictionary<string, object> in_data)
	{
		music_grade_id = Utility.changeIntItem(in_data, "music_grade_id");
		music_id = Utility.changeIntItem(in_data, "music_id");
		track_number = Utility.changeIntItem(in_data, "truck_number");
		difficulty_id = Utility.changeIntItem(in_data, "difficulty_id");
	}

	public int music_id;
	public int track_number;
	public int difficulty_id;
}
