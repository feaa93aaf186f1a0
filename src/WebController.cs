using UnityEngine;

/// <summary>
/// The base of the screens that post to social sites: the screen shots they post, and the Twitter
/// sign-in (TwitterSetActive, by page, starts it; a sign-in ends in successProc or failProc).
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

	/// <summary>
	/// A sign-in is running.
	/// </summary>
	public bool loadingFlg;

	/// <summary>
	/// Starts afresh: no sign-in running.
	/// </summary>
	public void SetActive()
	{
		loadingFlg = false;
	}

	protected virtual void TwitterSetActive()
	{
	}

	/// <summary>
	/// True when a Twitter user is signed in.
	/// </summary>
	protected bool TWLoadUserData()
	{
		return Twitter.IsSignedIn;
	}

	/// <summary>
	/// The user agreed to sign in.
	/// </summary>
	protected void TwitterConnectCallBack()
	{
		loadingFlg = true;
		Twitter.SignIn(signedIn =>
		{
			loadingFlg = false;
			if (signedIn) successProc();
			else failProc();
		});
	}

	protected void TwitterCancelCallBack()
	{
	}

	protected virtual void successProc()
	{
	}

	protected virtual void failProc()
	{
	}
}
