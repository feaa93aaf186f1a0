using System;

/// <summary>
/// What an event's gacha gives, opened from a page's gacha tutorial button: the event's picture of
/// it, shown and closed as the event's tutorial is; closing it tells in_onEnd (when given).
/// </summary>
public class ReleaseEventGachaTutorial : ReleaseEventTopTutorial
{
	public new const string PREFAB_NAME = "ReleaseEventGachaTutorial";
	public new const string TEXTURE_NAME = "gacha_tutorial.png";

	public void SetActive(Action in_onEnd, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, EventTypeInfo.EVENT_TYPE in_eventType)
	{
		onEnd = in_onEnd;
		getImageData(in_eventInfo.GetFilePath(), TEXTURE_NAME, in_eventBannerInfo.version_id);
		onModal_Appear();
	}
}
