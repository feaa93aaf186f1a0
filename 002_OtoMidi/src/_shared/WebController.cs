/// <summary>
/// A web page screen with Twitter sign-in: TwitterSetActive (by page) starts it, a sign-in ends in
/// successProc or failProc.
/// </summary>
public class WebController : common_Controller
{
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
