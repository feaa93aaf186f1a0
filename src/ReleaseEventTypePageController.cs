using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pages of one event type of a release event (Event01 high score, Event02 point, …): SetActive
/// gives it the event, its type and banner and the screen to report to; the page controller of each
/// type (EventNN_PageController) opens its pages with NextSequence. It reads the type's areas and an
/// area's stages from the server when they are missing, and takes a chosen stage on to the support
/// select and the deck page before play.
/// </summary>
public class ReleaseEventTypePageController : PageSequencerBase
{
	public const string PATH_TOUR_ITEMS = "Prefabs/1_TourItems/new/";

	public EventTypeInfo.EVENT_TYPE eventType;
	public EventInfo eventInfo;
	public EventTypeInfo eventTypeInfo;
	public EventBannerInfo eventBannerInfo;

	/// <summary>
	/// The area whose stages are shown (0: none chosen yet).
	/// </summary>
	public int selectAreaId;

	public IReleaseEventTypePageMessage eventReceiver;

	protected GetReleaseEventArea getEventAreaData;
	protected GetReleaseEventStage getEventStageData;
	protected GetReleaseEventTopOpen getEventData;

	/// <summary>
	/// The stage chosen to play.
	/// </summary>
	protected ReleaseEventStageInfo selectStageInfo;

	public virtual void SetActive(EventTypeInfo.EVENT_TYPE in_eventType, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, int in_pageId = 0, int in_pageAreaId = 0, IReleaseEventTypePageMessage in_messenger = null)
	{
		Init();
		Init(in_eventType, in_eventInfo, in_eventBannerInfo);
		activePageId = in_pageId;
		selectAreaId = in_pageAreaId;
		eventReceiver = in_messenger;
		getEventAreaData = AddConnectObject<GetReleaseEventArea>("GetEventArea");
		getEventStageData = AddConnectObject<GetReleaseEventStage>("GetEventStage");
		getEventData = AddConnectObject<GetReleaseEventTopOpen>("GetEventData");
	}

	/// <summary>
	/// Takes the event (again, after it was read anew): the chosen stage is played in it.
	/// </summary>
	protected void Init(EventTypeInfo.EVENT_TYPE in_eventType, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo)
	{
		eventType = in_eventType;
		eventInfo = in_eventInfo;
		eventBannerInfo = in_eventBannerInfo;
		eventTypeInfo = eventInfo.event_types[(int)eventType];
		SelectStageData.eventInfo = eventInfo;
		SelectStageData.event_id = eventInfo.event_id;
	}

	T AddConnectObject<T>(string in_name) where T : common_Controller
	{
		GameObject obj = new GameObject(in_name);
		setParent_Object(transform, obj.transform);
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// The areas of the event type have come.
	/// </summary>
	protected void OnGetEventAreaEnd(List<object> in_areaList)
	{
		eventTypeInfo.SetAreaList(in_areaList);
	}

	/// <summary>
	/// The stages of an area have come.
	/// </summary>
	protected void OnGetEventStageEnd(int in_areaId, List<object> in_stageList)
	{
		eventTypeInfo.areaList[in_areaId].SetStageList(in_stageList, eventType);
	}

	/// <summary>
	/// True once an area has been chosen on the area page (which clears the choice when it opens).
	/// </summary>
	public bool IsAreaSelected()
	{
		return selectAreaId > 0;
	}

	/// <summary>
	/// Makes the page in_prefabPath + in_prefabName the active one: the page shown before slides out,
	/// or with isImmediate goes at once.
	/// </summary>
	protected virtual common_Controller PageTransition(string in_prefabPath, string in_prefabName, bool isImmediate = false)
	{
		common_Controller beforePage = activePage;
		common_Controller nextPage = CreatePageObject(in_prefabPath, in_prefabName);
		if (beforePage != null)
		{
			beforePage.setEndFlg(true);
			if (isImmediate)
			{
				Utility.DestroyObj(beforePage.gameObject);
			}
			else
			{
				onMoveItem_End(beforePage.gameObject);
			}
		}
		if (!isImmediate)
		{
			onMoveItem_Start(nextPage.gameObject);
		}
		SetHeader(true);
		return nextPage;
	}

	protected override void OnPageBackButton()
	{
		OnEventTypePageExit();
	}

	/// <summary>
	/// A stage is chosen: the support for it is chosen next, then the deck, and the stage is played.
	/// </summary>
	public virtual void OnStageSelect(StageInfoBase in_stageInfo)
	{
		selectStageInfo = in_stageInfo as ReleaseEventStageInfo;
		SupportSelect supportSelect = PageTransition(PATH_TOUR_ITEMS, "13_SupportSelect") as SupportSelect;
		supportSelect.SetActive(selectStageInfo.attribute, selectStageInfo.id, string.Empty, OnSelectSupport, false);
	}

	void OnSelectSupport(SupportInfo in_supportInfo)
	{
		TourStart tourStart = PageTransition(PATH_TOUR_ITEMS, "14_TourStart") as TourStart;
		tourStart.SetActive(selectStageInfo, in_supportInfo, in_supportInfo.supportPoint == 10, true, true, eventInfo, OnEventEnded, eventBannerInfo);
	}

	/// <summary>
	/// Asks the server for the event again (after a change the pages must show).
	/// </summary>
	public virtual void OnTopOpenReload()
	{
		getEventData.GetEventTopOpen(eventBannerInfo, OnTopOpenReloadEnd, true);
	}

	void OnTopOpenReloadEnd(EventInfo in_eventInfo)
	{
		Init(eventType, in_eventInfo, eventBannerInfo);
		NextSequence(activePageId);
	}

	public virtual void OnMoveFriendScene()
	{
		eventReceiver.OnMoveFriendScene();
	}

	public virtual void OnEventEnded()
	{
		eventReceiver.OnEventEnded();
	}

	/// <summary>
	/// Leaves the event type's pages: the page shown slides out and the screen is told.
	/// </summary>
	public virtual void OnEventTypePageExit()
	{
		if (activePage != null)
		{
			onMoveItem_End(activePage.gameObject);
			activePage.setEndFlg(true);
		}
		eventReceiver.OnEventTypePageExit();
	}

	/// <summary>
	/// The screen the pages report to (eventReceiver).
	/// </summary>
	protected IReleaseEventTypePageMessage messenger
	{
		get { return eventReceiver; }
	}

	/// <summary>
	/// A page's gacha banner: the screen opens the event's gacha over the pages (in_areaId: the area
	/// whose gacha, for the types that have one each).
	/// </summary>
	public virtual void OnMoveGachaPage(EventTypeInfo.EVENT_TYPE in_eventType, int in_areaId = 0)
	{
		eventReceiver.OnMoveGachaPage(in_eventType, in_areaId);
	}
}
