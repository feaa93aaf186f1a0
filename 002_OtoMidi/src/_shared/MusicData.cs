using System.Collections.Generic;

/// <summary>
/// The songs by music id.
/// </summary>
public static class MusicData
{
	private static Dictionary<int, MusicInfo> _musicList;
	public static Dictionary<int, MusicInfo> musicList
	{
		get
		{
			if (_musicList == null) _musicList = new Dictionary<int, MusicInfo>();
			return _musicList;
		}
	}
}
