using System.Collections.Generic;

/// <summary>
/// The scene banners by screen id and banner id, as SceneControllerGetSceneBanner last got them.
/// </summary>
public static class SceneBannerData
{
	static readonly Dictionary<int, Dictionary<int, SceneBannerInfo>> banners = new Dictionary<int, Dictionary<int, SceneBannerInfo>>();

	public static void SetSceneBanner(List<object> in_list)
	{
		banners.Clear();
		foreach (object row in in_list)
		{
			SceneBannerInfo banner = new SceneBannerInfo(row as Dictionary<string, object>);
			if (!banners.ContainsKey(banner.screen_id)) banners[banner.screen_id] = new Dictionary<int, SceneBannerInfo>();
			banners[banner.screen_id][banner.banner_id] = banner;
		}
	}

	/// <summary>
	/// The banner, or null when the screen has none of that id.
	/// </summary>
	public static SceneBannerInfo GetSceneBanner(int in_screenId, int in_bannerId)
	{
		Dictionary<int, SceneBannerInfo> screen;
		SceneBannerInfo banner;
		if (banners.TryGetValue(in_screenId, out screen) && screen.TryGetValue(in_bannerId, out banner)) return banner;
		return null;
	}
}
