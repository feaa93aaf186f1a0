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

	/// <summary>
	/// The back action of a menu opened over the page (furniture being moved in the room).
	/// </summary>
	public void SetCallbackFuncButtonPageAndroidOS(Action in_callback)
	{
		callbackButtonPage = in_callback;
	}
}
