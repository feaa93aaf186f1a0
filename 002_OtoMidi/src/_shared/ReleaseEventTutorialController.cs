/*
 * A modal that shows pictures one after the other (tutorials, help); after the last one it closes
 * and tells the caller.
 */
using System;
using UnityEngine;

public class ReleaseEventTutorialController : common_Controller
{
	public UITexture pageTexture;

	private Action callbackClose;
	private Texture2D[] pages;
	private int pageIndex;

	public void setActive(Action in_callbackClose, Texture2D[] in_pages)
	{
		callbackClose = in_callbackClose;
		pages = in_pages;
		pageIndex = 0;
		androidCallback = OnPushNextButton;
		onModal_Appear();
		ShowPage();
	}

	void ShowPage()
	{
		pageTexture.mainTexture = pages[pageIndex];
		pageTexture.MakePixelPerfect();
	}

	void OnPushNextButton()
	{
		pageIndex++;
		if (pageIndex < pages.Length)
		{
			ShowPage();
			return;
		}
		if (callbackClose != null) callbackClose();
		onModal_Hide();
	}
}
