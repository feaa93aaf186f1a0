using System;
using System.Collections.Generic;

/// <summary>
/// Reads the music grade master (the difficulty of each track of each song) into MusicGradeData.
/// </summary>
public class GetMusicGradeData : common_Controller
{
	public void GetMusicGrade(Action in_end)
	{
		List<MusicGradeInfo> grades = Cache.mst.musicGrade;
		if (grades != null)
		{
			MusicGradeData.SetMusicGrade(grades);
		}
		in_end();
	}
}
