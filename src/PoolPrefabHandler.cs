/*
 * Shows a long list with rows only for the entries in view: SetInfoList hands the list to the
 * strategy, and each frame UpdateActivate makes a row for an entry coming into view and takes
 * away the row of one going out of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolPrefabHandler
{
	readonly IPoolPrefabStratage stratage;
	readonly Transform parent;
	readonly Transform root;

	/// <summary>
	/// Rows are made under in_parent; in_root is the list's scroll view.
	/// </summary>
	public PoolPrefabHandler(IPoolPrefabStratage in_stratage, Transform in_parent, Transform in_root)
	{
		stratage = in_stratage;
		parent = in_parent;
		root = in_root;
	}

	/// <summary>
	/// The entries to show, in order; the rows of the last list go.
	/// </summary>
	public void SetInfoList<T>(List<T> in_list)
	{
		foreach (PoolPrefabContentsInfo info in stratage.contentsInfoList) Release(info);
		List<PoolPrefabContentsInfo> infos = new List<PoolPrefabContentsInfo>();
		for (int i = 0; i < in_list.Count; i++)
		{
			infos.Add(new PoolPrefabContentsInfo { data = in_list[i], index = i });
		}
		stratage.contentsInfoList = infos;
	}

	public void UpdateActivate()
	{
		if (!root.gameObject.activeInHierarchy) return;
		foreach (PoolPrefabContentsInfo info in stratage.contentsInfoList)
		{
			if (!stratage.IsDisplay(info))
			{
				Release(info);
				continue;
			}
			if (info.prefabComponent == null)
			{
				info.prefabComponent = stratage.Instantiate(info, parent);
				if (info.prefabComponent == null) continue;
				stratage.DataViewInit(info);
			}
			stratage.UpdateTranceform(info);
		}
	}

	static void Release(PoolPrefabContentsInfo info)
	{
		if (info.prefabComponent == null) return;
		Object.Destroy(info.prefabComponent.gameObject);
		info.prefabComponent = null;
	}
}
