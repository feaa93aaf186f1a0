using UnityEngine;

/// <summary>
/// A release event's screen (ObjectManager.ReleaseEventRoot): SetActive opens it on an event's
/// banner. Its top page is a button for each type of the event (EventNN_TopButton, or
/// EventNN_CloseButton for a type that has closed); a button opens the type's pages
/// (EventNN_PageController), which report back here. activeObject is the page shown: the top, a
/// type's pages, or the event gacha.
/// </summary>
public class ReleaseEventController : common_Controller, IReleaseEventTypePageMessage, IReleaseEventTopButton, IReleaseEventCloseButton
{
	public const string PATH_RELEASE_EVENT = "Prefabs/2_TourEventItem/ReleaseEvent/";

	public GameObject activeObject;
	public UIWidget bgMain;
	public UIWidget bgSub;
	public GetReleaseEventTopOpen getEventData;

	EventBannerInfo eventBannerInfo;
	EventInfo eventInfo;

	/// <summary>
	/// The type whose pages open once the event is read again (0: the top page).
	/// </summary>
	EventTypeInfo.EVENT_TYPE nextEventType;

	public void SetActive(EventBannerInfo in_eventBannerInfo)
	{
		eventBannerInfo = in_eventBannerInfo;
		SetMyBGColor();
		CreatePage(false);
	}

	/// <summary>
	/// Reads the event (again, with in_isUpdate) and shows its top page.
	/// </summary>
	public void CreatePage(bool in_isUpdate)
	{
		nextEventType = 0;
		getEventData.GetEventTopOpen(eventBannerInfo, OnGetTopOpenEnd, in_isUpdate);
	}

	/// <summary>
	/// Opens the pages of a type of the event, after reading the event again with in_isUpdate.
	/// </summary>
	public void SelectEvent(EventTypeInfo.EVENT_TYPE in_eventType, bool in_isUpdate)
	{
		if (in_isUpdate)
		{
			getEventData.GetEventTopOpen(eventBannerInfo, OnGetTopOpenEnd, true);
			nextEventType = in_eventType;
			return;
		}
		OpenEventType(in_eventType);
	}

	void OnGetTopOpenEnd(EventInfo in_eventInfo)
	{
		eventInfo = in_eventInfo;
		if (nextEventType != 0)
		{
			OpenEventType(nextEventType);
			return;
		}
		ChangeActiveObject(new GameObject("EventTop"));
		foreach (int typeId in eventInfo.event_type_ids)
		{
			EventTypeInfo.EVENT_TYPE type = (EventTypeInfo.EVENT_TYPE)typeId;
			string folder = GetEventFolder(type);
			if (eventInfo.IsEventClose(type))
			{
				InstantiateObjects(PATH_RELEASE_EVENT + folder + "/", folder + "_CloseButton", activeObject).GetComponent<ReleaseEventCloseButton>().SetActive(this, eventInfo, type, eventBannerInfo);
			}
			else
			{
				InstantiateObjects(PATH_RELEASE_EVENT + folder + "/", folder + "_TopButton", activeObject).GetComponent<ReleaseEventTopButton>().SetActive(this, eventInfo, type, eventBannerInfo);
			}
		}
	}

	static string GetEventFolder(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		return string.Format("Event{0:D2}", (int)in_eventType);
	}

	void OpenEventType(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		nextEventType = 0;
		string folder = GetEventFolder(in_eventType);
		ChangeActiveObject(InstantiateObjects(PATH_RELEASE_EVENT + folder + "/", folder + "_PageController", gameObject));
		ReleaseEventTypePageController pages = activeObject.GetComponent<ReleaseEventTypePageController>();
		Event05_PageController panelPages = pages as Event05_PageController;
		if (panelPages != null)
		{
			panelPages.onCallbackPageExit = OnPageExit;
		}
		Event08_PageController animePages = pages as Event08_PageController;
		if (animePages != null)
		{
			animePages.onCallbackPageExit = OnPageExit;
		}
		pages.SetActive(in_eventType, eventInfo, eventBannerInfo, 1, 0, this);
	}

	void ChangeActiveObject(GameObject in_object)
	{
		if (activeObject != null)
		{
			Destroy(activeObject);
		}
		activeObject = in_object;
		setParent_Object(transform, activeObject.transform);
	}

	/// <summary>
	/// A type's pages are left (in_isReload: the event is read again).
	/// </summary>
	void OnPageExit(GameObject in_pages, bool in_isReload)
	{
		CreatePage(in_isReload);
	}

	/// <summary>
	/// The user's count of an event item has changed (the gacha spent candy).
	/// </summary>
	public void UpdateMyGachaPoint(int in_itemId, int in_point)
	{
		if (eventInfo.userItemInfoList.ContainsKey(in_itemId))
		{
			eventInfo.userItemInfoList[in_itemId].total_item_count = in_point;
		}
	}

	public void SetMyBGColor(Color in_mainColor, Color in_subColor)
	{
		bgMain.color = in_mainColor;
		bgSub.color = in_subColor;
	}

	/// <summary>
	/// The event's own background colours.
	/// </summary>
	public void SetMyBGColor()
	{
		SetMyBGColor(eventBannerInfo.bgMainColor, eventBannerInfo.bgSubColor);
	}

	public void OnSelectTopEventButton(EventTypeInfo in_eventTypeInfo)
	{
		SelectEvent(in_eventTypeInfo.event_type, false);
	}

	public void OnMoveToFriendSceneButton()
	{
		OnMoveFriendScene();
	}

	public void OnMoveFriendScene()
	{
		ObjectManager.Instance.sceneCon.onPushPanelFriend();
	}

	public void OnEventTypePageExit()
	{
		CreatePage(true);
	}

	public void OnEventEnded()
	{
		popOKWindow("イベントは終了しました。", OnEventTypePageExit);
	}

	/// <summary>
	/// A type's pages ask for the event gacha: its panel (the one the Halloween page opens) comes over
	/// the pages with the user's count of the gacha's item.
	/// </summary>
	public void OnMoveGachaPage(EventTypeInfo.EVENT_TYPE in_eventType, int in_areaId)
	{
		EventGachaData gacha = eventInfo.eventGachaData[eventInfo.event_gacha_id];
		int haveAmount = eventInfo.userItemInfoList.ContainsKey(gacha.gacha_item_id) ? eventInfo.userItemInfoList[gacha.gacha_item_id].total_item_count : 0;
		GameObject gachaPanel = InstantiateObjects(PATH_RELEASE_EVENT + "Event03/", "EventGachaPanel", gameObject);
		// 2: opened from the event's pages, as the boss stage select opens it
		gachaPanel.GetComponent<HalloweenGachaController>().SetActive(2, haveAmount, eventInfo, eventBannerInfo, gacha, ObjectManager.Instance.sceneCon.onPushPanelPresent);
	}
}
