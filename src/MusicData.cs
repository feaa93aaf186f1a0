using System.Collections.Generic;

/// <summary>
/// The music master by music id: the m_music table of the master data.
/// </summary>
public static class MusicData
{
	public static Dictionary<int, MusicInfo> musicList { get { return Cache.mst.music; } }

	/// <summary>
	/// The band that plays in_music_id (0 for a music not known).
	/// </summary>
	public static int getBandID(int in_music_id)
	{
		MusicInfo music;
		return musicList.TryGetValue(in_music_id, out music) ? music.band_id : 0;
	}
}
