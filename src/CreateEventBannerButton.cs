using System;
using UnityEngine;

/// <summary>
/// A banner on the tour event page: an event's banner, or an event area's. Its image comes from
/// the server; pushing it tells the page which one was chosen.
/// </summary>
public class CreateEventBannerButton : common_Controller
{
	public UITexture bannerTexture;

	Action onPush;

	public void SetActive(int in_index, bool in_isBanner, EventBannerInfo in_banner, Action<EventBannerInfo> in_callback)
	{
		SetOrder(in_index, in_isBanner);
		onPush = () => in_callback(in_banner);
		getImageData(in_banner.GetFilePath(), in_banner.img_url, in_banner.version_id);
	}

	public void SetActive(int in_index, bool in_isBanner, AreaInfo in_area, Action<AreaInfo> in_callback)
	{
		SetOrder(in_index, in_isBanner);
		onPush = () => in_callback(in_area);
		getImageData("Images/Event/TopBanner/", in_area.banner_url);
	}

	/// <summary>
	/// Named so that event banners come first, then the areas, each in the given order.
	/// </summary>
	void SetOrder(int in_index, bool in_isBanner)
	{
		name += (in_isBanner ? "0_" : "1_") + in_index.ToString().PadLeft(5, '0');
	}

	public override void setImageData(Texture2D img)
	{
		bannerTexture.mainTexture = img;
	}

	void OnPushBanner()
	{
		onPush();
	}
}
