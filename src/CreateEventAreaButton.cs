/*
 * Fills the button from an AreaInfo, passes its index and area to the callback on selection, and
 * tweens myScaleObj between activeScale and normal size when the active area changes.
 */
using System;
using UnityEngine;

/// <summary>
/// An event area's button on the event area list: its name and text, new and cleared marks;
/// the active one is shown larger.
/// </summary>
public class CreateEventAreaButton : MonoBehaviour
{
	int myIndex;
	AreaInfo myArea;
	Action<int, AreaInfo> callback;

	public GameObject newFlg;
	public GameObject clearFlg;
	public UILabel areaNameLabel;
	public UILabel areaTextLabel;
	public GameObject myScaleObj;
	Vector3 activeScale = new Vector3(1.1f, 1.1f, 1.1f);

	public void SetActive(int in_index, AreaInfo in_area, Action<int, AreaInfo> in_callback)
	{
		myIndex = in_index;
		myArea = in_area;
		callback = in_callback;
		// The index is appended to the object's name, padded to four digits, so index 7 adds
		// "0007".
		name += myIndex.ToString().PadLeft(4, '0');
		newFlg.SetActive(myArea.isNew);
		clearFlg.SetActive(myArea.isCleard);
		areaNameLabel.text = myArea.tour_area_name;
		areaTextLabel.text = myArea.tour_area_text;
	}

	void SelectArea()
	{
		callback(myIndex, myArea);
	}

	public int GetMyIndex()
	{
		return myIndex;
	}

	public AreaInfo GetMyArea()
	{
		return myArea;
	}

	public void SetActiveObject()
	{
		ScaleTo(activeScale);
	}

	public void SetUnActiveObject()
	{
		ScaleTo(Vector3.one);
	}

	void ScaleTo(Vector3 in_scale)
	{
		TweenScale tween = myScaleObj.GetComponent<TweenScale>();
		// Starting from the current scale lets a switch made mid-tween carry on from where the
		// object is instead of jumping.
		tween.from = myScaleObj.transform.localScale;
		tween.to = in_scale;
		UITweener.Begin<TweenScale>(myScaleObj, tween.duration);
	}
}
