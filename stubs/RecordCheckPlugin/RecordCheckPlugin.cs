// Stand-in for the game's Android plug-in that looks for songs in the device's music library:
// there is no device here, so the search ends at once and finds no song.
using UnityEngine;

public static class RecordCheckPlugin
{
	public static bool isFinished { get; private set; }

	public static void init()
	{
		isFinished = false;
	}

	public static void AddTarget(int musicId, string artist, string title, string album, string trackNum)
	{
	}

	public static void SearchKick()
	{
		Debug.Log("RecordCheckPlugin: no music library (no device)");
		isFinished = true;
	}

	public static bool GetFindStatus(int musicId)
	{
		return false;
	}
}
