/*
 * What the Android back key calls: the page or the menu that is open registers its callback here.
 */
using System;

public class AndroidBackButtonHandler
{
	Action callback;

	/// <summary>
	/// The open page's back action (null for none).
	/// </summary>
	public void SetCallbackButtonPageAndroidOS(Action in_callback)
	{
		callback = in_callback;
	}

	/// <summary>
	/// The back action of a menu opened over the page.
	/// </summary>
	public void SetCallbackFuncButtonPageAndroidOS(Action in_callback)
	{
		callback = in_callback;
	}
}
