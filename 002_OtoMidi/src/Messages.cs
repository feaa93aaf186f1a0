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

	/// <summary>
	/// The soul colour of an attribute (1 red to 5 purple, 10 every colour).
	/// </summary>
	public static string GetSoulAttributeText(int in_attribute)
	{
		switch (in_attribute)
		{
			case 1: return "赤";
			case 2: return "青";
			case 3: return "緑";
			case 4: return "黄";
			case 5: return "紫";
			case 10: return "全";
			default: return string.Empty;
		}
	}
}
