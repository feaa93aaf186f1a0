using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads a list of files into the cache one after another (those cached already are read from
/// it), then calls the end action and closes.
/// </summary>
public class DownloadController : common_Controller
{
	private Action endAction;
	private List<DownloadItem> items;
	private int index;

	// in_disp_flg: whether the prefab shows its progress window (nothing to draw here)
	public void SetActive(bool in_disp_flg, Action in_end, List<DownloadItem> in_items)
	{
		endAction = in_end;
		items = in_items;
		index = 0;
		DownloadNext();
	}

	private void DownloadNext()
	{
		if (index >= items.Count)
		{
			endAction();
			Destroy(gameObject);
			return;
		}
		DownloadItem item = items[index++];
		if (item.type == DownloadItem.ITEM_TYPE.ASSETBUNDLE)
		{
			getAssetsData(item.path, item.fileName, item.version);
		}
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		DownloadNext();
	}
}
