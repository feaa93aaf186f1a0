// Stand-in for the game's native iOS bridge: there is no device here, so the music library is
// empty and each of its calls is logged; a text's byte count is counted here as the device does.
using System.Text;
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

	/// <summary>True when the text takes at most in_max bytes (Shift_JIS: a full-width letter takes two).</summary>
	public static bool ChkStringByteCnt(string in_text, int in_max) { return Encoding.GetEncoding("Shift_JIS").GetByteCount(in_text) <= in_max; }

	/// <summary>The library holds the song with all these keys: it holds none.</summary>
	public static bool GetMusicWithAllKeys(string artist, string album, string title, string trackNum)
	{
		Empty("GetMusicWithAllKeys " + title);
		return false;
	}

	/// <summary>Shows or hides the device's status bar: there is none.</summary>
	public static void SetStatusBar(bool in_show) { Empty("SetStatusBar " + in_show); }
}
