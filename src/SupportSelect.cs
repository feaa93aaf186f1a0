using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The support select page: the supports of TourNew/getTourFriendList (tour_GetSupportInfo), those
/// whose leader has the most soul of the stage's attribute first. Choosing one hands it to the
/// caller; with no support (or in_isSkip) the caller gets an empty support at once.
/// </summary>
public class SupportSelect : common_Controller
{
	public tour_GetSupportInfo getInfo;
	public GameObject supportItemPrefab;
	public Transform gridObj;

	int attribute;
	Action<SupportInfo> callback;

	public void SetActive(int in_attribute, int in_stage_id, string in_title, Action<SupportInfo> in_callback, bool in_isSkip)
	{
		attribute = in_attribute;
		callback = in_callback;
		header_title = in_title;
		if (in_isSkip)
		{
			callback(new SupportInfo());
			return;
		}
		getInfo.GetSupportInfo(SetSupportList);
	}

	void SetSupportList(List<SupportInfo> in_supports)
	{
		if (in_supports.Count == 0)
		{
			callback(new SupportInfo());
			return;
		}
		in_supports.Sort((a, b) => b.leaderCard.activesSul(attribute) - a.leaderCard.activesSul(attribute));
		DestroyAllChildren(gridObj);
		foreach (SupportInfo support in in_supports)
		{
			GameObject obj = Instantiate(supportItemPrefab) as GameObject;
			setParent_Object(gridObj, obj.transform);
			obj.GetComponent<TourFriendViewItem>().setActive(support, callback);
		}
		StartCoroutine(wait_reposition(gridObj.gameObject));
	}
}
