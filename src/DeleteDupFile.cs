using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Removes downloaded files that are no longer used.
/// </summary>
public class DeleteDupFile : MonoBehaviour
{
	/// <summary>
	/// Deletes every file of the cache folder in_dir (relative to the cache) that in_keep does not name.
	/// </summary>
	public void DeleteFiles(string in_dir, List<string> in_keep)
	{
		string dir = Path.Combine(Application.temporaryCachePath, in_dir);
		if (!Directory.Exists(dir)) return;
		foreach (string file in Directory.GetFiles(dir))
		{
			if (!in_keep.Contains(Path.GetFileName(file)))
			{
				Messages.DebugLog("DeleteFiles:" + file);
				File.Delete(file);
			}
		}
	}
}
