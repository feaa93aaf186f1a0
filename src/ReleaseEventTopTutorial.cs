using System;
using UnityEngine;

/// <summary>
/// How an event is played, shown on its first visit and from its help button: the event's
/// tutorial picture; closing it tells in_onEnd (when given).
/// </summary>
public class ReleaseEventTopTutorial : common_Controller
{
	public const string PREFAB_NAME = "ReleaseEventTopTutorial";
	public const string TEXTURE_NAME = "tutorial.png";

	public UITexture textureTutorial;

	protected Action onEnd;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(Action in_onEnd, EventBannerInfo in_eventBannerInfo)
	{
		onEnd = in_onEnd;
		getImageData(in_eventBannerInfo.GetFilePath(), TEXTURE_NAME, in_eventBannerInfo.version_id);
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
