using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The download window (DownloadMenu): gets its files one after another into the cache, then
/// calls back and closes.
/// </summary>
public class DownloadController : common_Controller
{
	List<DownloadItem> items;
	int next;
	Action callbackEnd;
	bool isModal;

	/// <summary>
	/// in_modalFlg: the window counts as an open modal while it downloads.
	/// </summary>
	public void SetActive(bool in_modalFlg, Action in_callbackEnd, List<DownloadItem> in_items)
	{
		callbackEnd = in_callbackEnd;
		items = in_items;
		next = 0;
		isModal = in_modalFlg;
		if (isModal) onModal_Appear();
		GetNext();
	}

	void GetNext()
	{
		if (next >= items.Count)
		{
			if (isModal) onModal_Hide();
			else Destroy(gameObject);
			callbackEnd();
			return;
		}
		DownloadItem item = items[next++];
		getAssetsData(item.path, item.fileName, item.version);
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		GetNext();
	}
}
