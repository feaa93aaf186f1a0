/*
 * Loads the asset bundles of avatar items (one per item, under gameConfig.AvatarAssetBundlePath)
 * once each; a bundle already loaded calls back at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads avatar item bundles one at a time and remembers each file name once it has loaded.
/// LoadAssetBundle calls back at once for a name already loaded. Otherwise it queues the request
/// and starts a download only when the queue was empty. setAssetsData pairs each finished bundle
/// with the head of the queue: it dequeues it, marks it loaded, calls back, then starts the next
/// queued request. The singleton is made on first access.
/// </summary>
public class AvatarAssetBundleCache : common_Controller
{
	private static AvatarAssetBundleCache _instance;

	public static AvatarAssetBundleCache instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("AvatarAssetBundleCache").AddComponent<AvatarAssetBundleCache>();
			}
			return _instance;
		}
	}

	private HashSet<string> loaded = new HashSet<string>();
	private Queue<KeyValuePair<AssetBundleData, Action>> requests = new Queue<KeyValuePair<AssetBundleData, Action>>();

	public void LoadAssetBundle(AssetBundleData in_data, Action in_callback)
	{
		if (loaded.Contains(in_data.file_name))
		{
			in_callback();
			return;
		}
		requests.Enqueue(new KeyValuePair<AssetBundleData, Action>(in_data, in_callback));
		if (requests.Count == 1)
		{
			getAssetsData(in_data.file_path, in_data.file_name + ".unity3d", 1f);
		}
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		KeyValuePair<AssetBundleData, Action> request = requests.Dequeue();
		loaded.Add(request.Key.file_name);
		request.Value();
		if (requests.Count > 0)
		{
			AssetBundleData next = requests.Peek().Key;
			getAssetsData(next.file_path, next.file_name + ".unity3d", 1f);
		}
	}
}
