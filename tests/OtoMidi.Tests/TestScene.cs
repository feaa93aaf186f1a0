using System.IO;
using UnityEngine;

// A new empty scene and data folder for a test.
static class TestScene
{
	public static string New()
	{
		Engine.Reset();
		string root = Path.Combine(Path.GetTempPath(), "OtoMidiTests", Path.GetRandomFileName());
		Application.SetDataPath(root);
		MasterDataPack.Reset();
		SystemDataPack.Reset();
		return root;
	}

	// a table file as the game keeps it: JSON, encrypted, in the cache folder
	public static void WriteTable(string folder, string file, string json)
	{
		string dir = Path.Combine(Application.temporaryCachePath, folder);
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, file), Utility.textEncryption(json));
	}
}
