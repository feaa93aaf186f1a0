using System;
using System.Collections.Generic;

/// <summary>
/// Downloads the members' asset bundles of every band before the band picker shows them.
/// </summary>
public class scene_Controller_DL_check : common_Controller
{
	public void checkDownload_BandAsset(Action in_end)
	{
		List<DownloadItem> items = new List<DownloadItem>();
		foreach (BandInfo band in BandData.bandList.Values)
		{
			items.Add(new DownloadItem(DownloadItem.ITEM_TYPE.ASSETBUNDLE, "BundlesAndroid/BandCharas/", band.getAssetName(), band.version));
		}
		gameObject.AddComponent<DownloadController>().SetActive(false, in_end, items);
	}
}
