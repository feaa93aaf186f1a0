using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled list of items (childObjectList, keyed by their order from 1). The item nearest the
/// list's centre is the active one: when it changes the old one is told (callbackNewUnActiveIndex),
/// then the new one (callbackNewActiveIndex, callbackUpdateIndex). onMovedFlg is set while the list
/// moves, so a tap during a scroll is not taken as a choice.
/// </summary>
public class ScrollController : common_Controller
{
	protected Dictionary<int, Transform> childObjectList = new Dictionary<int, Transform>();
	protected int activeObjectIndex;
	protected Action<int> callbackUpdateIndex;
	protected Action<int> callbackNewActiveIndex;
	protected Action<int> callbackNewUnActiveIndex;
	protected bool onMovedFlg;

	Vector3 listPositionBk;

	void Start()
	{
		Initialize();
	}

	protected virtual void Initialize()
	{
	}

	void Update()
	{
		checkEnd();
		if (childObjectList.Count == 0) return;

		Vector3 listPosition = childObjectList[1].position;
		onMovedFlg = listPosition != listPositionBk;
		listPositionBk = listPosition;

		int nearest = GetNearestIndex();
		if (nearest == activeObjectIndex) return;
		if (activeObjectIndex != 0) callbackNewUnActiveIndex(activeObjectIndex);
		callbackNewActiveIndex(nearest);
		activeObjectIndex = nearest;
		callbackUpdateIndex(nearest);
	}

	int GetNearestIndex()
	{
		int nearest = 0;
		float nearestDistance = float.MaxValue;
		foreach (KeyValuePair<int, Transform> child in childObjectList)
		{
			float distance = Vector3.Distance(child.Value.position, transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = child.Key;
			}
		}
		return nearest;
	}
}
