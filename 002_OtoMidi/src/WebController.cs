using UnityEngine;

/// <summary>
/// The base of the screens that post to social sites: the screen shots they post.
/// </summary>
public class WebController : common_Controller
{
	public const string SS_FILE_NAME_GACHA_JPG = "ss_gacha.jpg";

	/// <summary>
	/// Takes a screen shot into in_fileName (under the persistent data folder) for a later post.
	/// </summary>
	public static void CaptureSS(string in_fileName)
	{
		Application.CaptureScreenshot(in_fileName);
	}
}
