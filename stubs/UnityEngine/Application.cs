// Stand-in for the Unity engine's Application, Time, Screen, Debug (and UnityEngine.Assertions) and PlayerPrefs.
// The data folder (persistentDataPath, temporaryCachePath, PlayerPrefs' file) is set by the player or a
// test through Application.SetDataPath; Debug writes to the console; scene loads are recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		static string dataRoot = Path.Combine(Path.GetTempPath(), "OtoMidi");

		/// <summary>Sets the folder that holds the game's data, cache and PlayerPrefs.</summary>
		public static void SetDataPath(string root)
		{
			dataRoot = root;
			PlayerPrefs.Reload();
		}
		static string Dir(string sub)
		{
			string p = Path.Combine(dataRoot, sub);
			Directory.CreateDirectory(p);
			return p;
		}
		public static string persistentDataPath { get { return Dir("Documents"); } }
		public static string temporaryCachePath { get { return Dir("Caches"); } }
		public static string streamingAssetsPath { get { return Dir("StreamingAssets"); } }

		/// <summary>Scenes the game asked for, in order (scenes are not part of the project).</summary>
		public static readonly List<string> LoadedLevels = new List<string>();
		public static string loadedLevelName { get { return LoadedLevels.Count > 0 ? LoadedLevels.Last() : ""; } }
		public static int loadedLevel { get { return 0; } }
		public static void LoadLevel(string name) { LoadedLevels.Add(name); Debug.Log("LoadLevel " + name); }
		public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }

		/// <summary>URLs the game asked the device to open.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>Nothing is drawn, so no picture is taken.</summary>
		public static void CaptureScreenshot(string filename) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>Every line logged, for tests to read.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, object message)
		{
			string text = (type == LogType.Log ? "" : type + ": ") + message;
			lock (Lines) Lines.Add(text);
			Console.WriteLine(text);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
	}

	/// <summary>Kept in a file under the data folder, written on Save (and read back on the next start).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}
	}
}

namespace UnityEngine.Assertions
{
	/// <summary>The engine's assertions: the game imports the namespace but calls none of them.</summary>
	public static class Assert
	{
	}
}
