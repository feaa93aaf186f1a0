using System.Collections.Generic;

/// <summary>
/// A scene banner: the image (under Images/Various/) that a screen shows as its banner or page.
/// </summary>
public class SceneBannerInfo
{
	public int screen_id;
	public int banner_id;
	public string url = string.Empty;
	public int version_id;

	public SceneBannerInfo(Dictionary<string, object> in_data)
	{
		screen_id = Utility.changeIntItem(in_data, "screen_id");
		banner_id = Utility.changeIntItem(in_data, "banner_id");
		url = Utility.changeStringItem(in_data, "url");
		version_id = Utility.changeIntItem(in_data, "version_id");
	}
}
