/// <summary>
/// Difficulty and grade scores of a chart (a music's track), from the music grade master.
/// </summary>
public static class MusicGradeData
{
	public static int GetDifficultyID(int in_track_number, int in_music_id)
	{
		MusicGradeInfo grade = GetGradeInfo(in_track_number, in_music_id);
		return grade != null ? grade.difficulty_id : 0;
	}

	/// <summary>
	/// The scores that reach grades 2 to 6, lowest first (none for a chart not in the master).
	/// </summary>
	public static int[] GetGrade(int in_track_number, int in_music_id)
	{
		MusicGradeInfo grade = GetGradeInfo(in_track_number, in_music_id);
		return grade != null ? grade.grade_scores : new int[0];
	}

	static MusicGradeInfo GetGradeInfo(int in_track_number, int in_music_id)
	{
		if (Cache.mst.musicGrade == null) return null;
		foreach (MusicGradeInfo grade in Cache.mst.musicGrade)
		{
			if (grade.music_id == in_music_id && grade.track_number == in_track_number) return grade;
		}
		return null;
	}
}
