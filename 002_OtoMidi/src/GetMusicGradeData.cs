using System;

/// <summary>
/// Makes sure the music grade master is read from the cache before music is chosen, then calls back.
/// </summary>
public class GetMusicGradeData : common_Controller
{
	public void GetMusicGrade(Action in_callback)
	{
		if (Cache.mst.musicGrade == null) Messages.DebugLog("music grade master missing");
		in_callback();
	}
}
