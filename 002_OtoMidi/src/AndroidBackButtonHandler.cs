using System;

/// <summary>
/// Holds what the Android back key does on the open full-screen page (a gacha reveal); null: nothing.
/// </summary>
public class AndroidBackButtonHandler
{
	private Action callbackButtonPage;

	public void SetCallbackButtonPageAndroidOS(Action in_callback)
	{
		callbackButtonPage = in_callback;
	}
}
