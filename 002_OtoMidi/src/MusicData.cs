using System.Collections.Generic;

/// <summary>
/// The music master by music id.
/// </summary>
public static class MusicData
{
	public static Dictionary<int, MusicInfo> musicList = new Dictionary<int, MusicInfo>();
}
