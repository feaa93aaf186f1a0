using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages (ObjectEntity) under objectParent, one shown at a time: the left and right buttons move to
/// the next page with a slide (none while it runs or when sliding is off), with a mark per page
/// under objectPaging.
/// </summary>
public class ObjectSliderBase : common_Controller
{
	public const float SLIDE_TIME = 0.25f;

	public GameObject objectParent;
	public GameObject objectPaging;

	protected List<ObjectEntity> sliderObjects = new List<ObjectEntity>();
	protected int activeIndex;

	bool isSlideEnable = true;
	bool isSlide;

	public virtual void SetActive()
	{
		sliderObjects.Clear();
		activeIndex = 0;
		isSlideEnable = true;
	}

	public int GetSliderActiveIndex()
	{
		return activeIndex;
	}

	public bool IsSlide()
	{
		return isSlide;
	}

	public void SetSlideEnable(bool in_enable)
	{
		isSlideEnable = in_enable;
	}

	/// <summary>
	/// Lays the pages out one after another.
	/// </summary>
	public virtual void Reposition()
	{
	}

	/// <summary>
	/// Where objectParent stands to show a page.
	/// </summary>
	protected virtual Vector3 GetPagePosition(int in_index)
	{
		return Vector3.zero;
	}

	/// <summary>
	/// Shows the page at once.
	/// </summary>
	public void SetPageFeedSlide(int in_index)
	{
		activeIndex = Mathf.Clamp(in_index, 0, Mathf.Max(0, sliderObjects.Count - 1));
		DisplayCurrentPage();
	}

	public void DisplayCurrentPage()
	{
		objectParent.transform.localPosition = GetPagePosition(activeIndex);
		SetPaging();
	}

	/// <summary>
	/// A mark for each page, the shown page's lit.
	/// </summary>
	public void CreatePagingObject()
	{
		DestroyAllChildren(objectPaging.transform);
		for (int i = 0; i < sliderObjects.Count; i++)
		{
			InstantiateObjects("Prefabs/C_CommonItems/", "PagingMark", objectPaging).name = "Paging_" + i.ToString().PadLeft(2, '0');
		}
		StartCoroutine(wait_reposition(objectPaging));
		SetPaging();
	}

	void SetPaging()
	{
		for (int i = 0; i < objectPaging.transform.childCount; i++)
		{
			UISprite mark = objectPaging.transform.GetChild(i).GetComponent<UISprite>();
			if (mark != null) mark.alpha = i == activeIndex ? 1f : 0.3f;
		}
	}

	void OnPushLeft()
	{
		Slide(activeIndex - 1);
	}

	void OnPushRight()
	{
		Slide(activeIndex + 1);
	}

	void Slide(int in_index)
	{
		if (isSlide || !isSlideEnable || in_index < 0 || in_index >= sliderObjects.Count) return;
		isSlide = true;
		activeIndex = in_index;
		TweenPosition tween = UITweener.Begin<TweenPosition>(objectParent, SLIDE_TIME);
		tween.from = objectParent.transform.localPosition;
		tween.to = GetPagePosition(activeIndex);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnSlideEnd";
	}

	void OnSlideEnd()
	{
		isSlide = false;
		SetPaging();
	}
}
