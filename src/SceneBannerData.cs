using System.Collections.Generic;

/// <summary>
/// The screens' banners, as Index/getVariousImageAll last sent them.
/// </summary>
public static class SceneBannerData
{
	static readonly List<SceneBannerInfo> bannerList = new List<SceneBannerInfo>();

	public static void SetSceneBanner(List<object> in_list)
	{
		bannerList.Clear();
		if (in_list == null) return;
		foreach (object banner in in_list)
		{
			bannerList.Add(new SceneBannerInfo(banner as Dictionary<string, object>));
		}
	}

	/// <summary>
	/// Banner in_bannerNo of screen in_screenId (a ScreenID), or null.
	/// </summary>
	public static SceneBannerInfo GetSceneBanner(int in_screenId, int in_bannerNo)
	{
		return bannerList.Find(b => b.screen_id == in_screenId && b.banner_no == in_bannerNo);
	}
}
