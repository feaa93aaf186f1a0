// Stand-in for the Unity engine's SystemInfo: the system the game runs on.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
	}
}
