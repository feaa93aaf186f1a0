using System;

/// <summary>
/// Reads the music grade master from the cache (its first read loads it) before music is chosen,
/// then calls back.
/// </summary>
public class GetMusicGradeData : common_Controller
{
	public void GetMusicGrade(Action in_callback)
	{
		if (Cache.mst.musicGrade == null) Messages.DebugLog("no music grade master in the cache");
		in_callback();
	}
}
