using UnityEngine;

/// <summary>
/// The button of an event type on a release event's top page (EventNN_TopButton): it opens the
/// type's pages; the friend button goes to the friend screen.
/// </summary>
public class ReleaseEventTopButton : common_Controller
{
	protected enum ImageLoadState
	{
		NONE,
		EVENT_RANK_FRAME,
		EVENT_TOP_BUTTON,
	}

	public UITexture textureEventRankFrame;
	public UITexture textureEventTopButton;

	protected ImageLoadState imageLoadState = ImageLoadState.NONE;
	protected IReleaseEventTopButton eventReceiver;
	protected EventInfo eventInfo;
	protected EventTypeInfo.EVENT_TYPE eventType;
	protected EventBannerInfo eventBannerInfo;

	public virtual void SetActive(IReleaseEventTopButton in_eventReceiver, EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
	{
		eventReceiver = in_eventReceiver;
		eventInfo = in_eventInfo;
		eventType = in_eventType;
		eventBannerInfo = in_eventBannerInfo;
	}

	void OnPushTopEventButton()
	{
		eventReceiver.OnSelectTopEventButton(eventInfo.event_types[(int)eventType]);
	}

	void OnPushFriendButton()
	{
		eventReceiver.OnMoveToFriendSceneButton();
	}
}
