/*
 * Tagged debug log: each line goes to the Unity log prefixed with its tag ("Develop", "Master" …).
 */
using UnityEngine;

public static class AppDebug
{
	public static void Log(object message, string tag)
	{
		Debug.Log("[" + tag + "] " + message);
	}

	public static void LogWarning(object message, string tag)
	{
		Debug.LogWarning("[" + tag + "] " + message);
	}

	public static void LogError(object message, string tag)
	{
		Debug.LogError("[" + tag + "] " + message);
	}
}
