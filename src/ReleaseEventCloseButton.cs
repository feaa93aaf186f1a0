using UnityEngine;

/// <summary>
/// The button of an event type that has ended, on a release event's top page
/// (EventNN_CloseButton): it still opens the type's pages (the results); the friend button goes to
/// the friend screen.
/// </summary>
public class ReleaseEventCloseButton : common_Controller
{
	public UITexture textureEventRankFrame;

	protected IReleaseEventCloseButton eventReceiver;
	protected EventInfo eventInfo;
	protected EventTypeInfo.EVENT_TYPE eventType;
	protected EventBannerInfo eventBannerInfo;

	public virtual void SetActive(IReleaseEventCloseButton in_eventReceiver, EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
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
