using System;
using UnityEngine;

/// <summary>
/// The event gacha's explanation: the event's picture of it over the page until it is closed.
/// </summary>
public class ReleaseEventGachaTutorial : common_Controller
{
	public const string PREFAB_NAME = "ReleaseEventGachaTutorial";
	const string IMAGE_GACHA_TUTORIAL = "gacha_tutorial.png";

	public UITexture textureTutorial;

	Action onFinished;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(Action in_onFinished, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, EventTypeInfo.EVENT_TYPE in_eventType)
	{
		onFinished = in_onFinished;
		onModal_Appear();
		getImageData(in_eventInfo.GetFilePath(), IMAGE_GACHA_TUTORIAL, in_eventBannerInfo.version_id);
	}

	public override void setImageData(Texture2D img)
	{
		textureTutorial.mainTexture = img;
		textureTutorial.MakePixelPerfect();
	}

	void OnPushClose()
	{
		onModal_Hide();
		onFinished();
	}
}
