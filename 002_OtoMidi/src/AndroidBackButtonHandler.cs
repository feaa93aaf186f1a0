using System;

/// <summary>
/// Where pages set what the Android back key does on the open full-screen page (a gacha reveal);
/// null: nothing. Nothing here runs the back action, so nothing is kept.
/// </summary>
public class AndroidBackButtonHandler
{
	public void SetCallbackButtonPageAndroidOS(Action in_callback)
	{
	}

	/// <summary>
	/// The back action of a menu opened over the page (furniture being moved in the room).
	/// </summary>
	public void SetCallbackFuncButtonPageAndroidOS(Action in_callback)
	{
	}
}
