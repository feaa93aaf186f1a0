using System.Collections.Generic;

/// <summary>
/// The music grade master by music and track: the difficulty of each track of a song.
/// </summary>
public static class MusicGradeData
{
	private static Dictionary<int, Dictionary<int, MusicGradeInfo>> gradeList = new Dictionary<int, Dictionary<int, MusicGradeInfo>>();

	public static void SetMusicGrade(List<MusicGradeInfo> in_grades)
	{
		gradeList.Clear();
		foreach (MusicGradeInfo grade in in_grades)
		{
			if (!gradeList.ContainsKey(grade.music_id)) gradeList.Add(grade.music_id, new Dictionary<int, MusicGradeInfo>());
			gradeList[grade.music_id][grade.track_number] = grade;
		}
	}

	// 0 when the master has no such track
	public static int GetDifficultyID(int in_track, int in_music_id)
	{
		if (gradeList.ContainsKey(in_music_id) && gradeList[in_music_id].ContainsKey(in_track))
		{
			return gradeList[in_music_id][in_track].difficulty_id;
		}
		return 0;
	}
}
