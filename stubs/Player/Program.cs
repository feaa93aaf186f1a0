// The start of the game without Unity: plays the engine's part. Unity would load the first scene,
// whose root object "Anchor" holds ObjectManager and the main menu's scene_Controller; this does
// that, then runs frames in real time, printing what the game logs, until the time is up. Options:
// --data <folder> (the device's data, kept between runs; default ./PlayerData), --seconds <n>
// (default 20).
using System;
using System.IO;
using UnityEngine;

public static class Player
{
	/// <summary>Loads the first scene: the "Anchor" object with the game's hub and main menu.</summary>
	public static GameObject LoadFirstScene()
	{
		GameObject anchor = new GameObject("Anchor");
		anchor.AddComponent<ObjectManager>();
		anchor.AddComponent<scene_Controller>();
		return anchor;
	}

	public static int Main(string[] args)
	{
		string data = Path.GetFullPath("PlayerData");
		float seconds = 20f;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
			else if (args[i] == "--seconds") seconds = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
		}
		Application.SetDataPath(data);
		Console.WriteLine("player: data folder " + data + ", http_proxy=" + Environment.GetEnvironmentVariable("http_proxy"));
		LoadFirstScene();
		Engine.Run(() => Time.time >= seconds, int.MaxValue, realTime: true);
		PlayerPrefs.Save();
		Console.WriteLine("player: stopped after " + Time.time.ToString("F1") + " s of game time");
		return 0;
	}
}
