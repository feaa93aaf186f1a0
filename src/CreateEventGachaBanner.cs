using System;
using UnityEngine;

/// <summary>
/// The banner of an event's gacha on its stage select: its picture (gacha_banner_&lt;index&gt;.png
/// of the event); a tap opens the gacha.
/// </summary>
public class CreateEventGachaBanner : common_Controller
{
	public UITexture textureBanner;

	Action onPushBanner;

	public void SetActive(int in_index, EventBannerInfo in_eventBannerInfo, Action in_onPushBanner)
	{
		onPushBanner = in_onPushBanner;
		getImageData(in_eventBannerInfo.GetFilePath(), "gacha_banner_" + in_index + ".png", in_eventBannerInfo.version_id);
	}

	public override void setImageData(Texture2D img)
	{
		textureBanner.mainTexture = img;
		textureBanner.MakePixelPerfect();
	}

	void OnPushBanner()
	{
		onPushBanner();
	}
}
