using UnityEngine;

// Messages of the game: the debug log
public static class Messages
{
	// logs only in a debug build
	public static void DebugLog(string message)
	{
		if (Debug.isDebugBuild)
			Debug.Log(message);
	}

	public static void DebugLogError(string message)
	{
		if (Debug.isDebugBuild)
			Debug.LogError(message);
	}
}
