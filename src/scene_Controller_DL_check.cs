using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Makes sure the band pictures (the band logo and jacket atlases) are in the cache, downloading
/// the missing ones with the resource downloader, then calls the given action.
/// </summary>
public class scene_Controller_DL_check : common_Controller
{
	public static readonly string[] BAND_ASSETS =
	{
		"BundlesAndroid/OtherItems/BandLogoAtlas.unity3d",
		"BundlesAndroid/OtherItems/JacketAtlas.unity3d",
	};

	public void checkDownload_BandAsset(Action in_end)
	{
		StartCoroutine(WaitDownload(in_end));
	}

	IEnumerator WaitDownload(Action in_end)
	{
		common_Controller_DataDownLoad downloader = ObjectManager.Instance.downloader;
		foreach (string file in BAND_ASSETS) downloader.AddFile(file);
		downloader.startNextCoroutine();
		while (Array.Exists(BAND_ASSETS, file => !UtilityIO.CheckItemSaved(file)))
		{
			yield return null;
		}
		in_end();
	}
}
