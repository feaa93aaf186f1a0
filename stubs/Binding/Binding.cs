// Stand-in for the game's native iOS bridge: there is no device here, so the music library is
// empty and each call is logged.
using UnityEngine;

public static class Binding
{
	static string Empty(string what)
	{
		Debug.Log("Binding: " + what + " (no device)");
		return string.Empty;
	}

	/// <summary>Titles of the device's music library, tab-separated.</summary>
	public static string GetMusicTitleLists() { return Empty("GetMusicTitleLists"); }
	public static string GetMusicArtistLists() { return Empty("GetMusicArtistLists"); }
	public static string GetMusicAlbamLists() { return Empty("GetMusicAlbamLists"); }

	/// <summary>The library holds the song with all these keys: it holds none.</summary>
	public static bool GetMusicWithAllKeys(string artist, string album, string title, string trackNum)
	{
		Empty("GetMusicWithAllKeys " + title);
		return false;
	}
}
