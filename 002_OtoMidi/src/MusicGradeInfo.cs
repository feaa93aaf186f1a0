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
	}
}
