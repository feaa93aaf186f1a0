using System;
using UnityEngine;

/// <summary>
/// What an event's gacha gives, opened from a page's gacha tutorial button: the event's picture of
/// it; closing it tells in_onEnd (when given).
/// </summary>
public class ReleaseEventGachaTutorial : common_Controller
{
	public const string PREFAB_NAME = "ReleaseEventGachaTutorial";
	public const string TEXTURE_NAME = "gacha_tutorial.png";

	public UITexture textureTutorial;

	Action onEnd;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(Action in_onEnd, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, EventTypeInfo.EVENT_TYPE in_eventType)
	{
		onEnd = in_onEnd;
		getImageData(in_eventInfo.GetFilePath(), TEXTURE_NAME, in_eventBannerInfo.version_id);
		onModal_Appear();
	}

	public override void setImageData(Texture2D img)
	{
		textureTutorial.mainTexture = img;
		textureTutorial.MakePixelPerfect();
	}

	void OnPushClose()
	{
		onModal_Hide();
		if (onEnd != null) onEnd();
	}
}
