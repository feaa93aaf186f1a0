using System;
using UnityEngine;

/// <summary>
/// A tutorial window: its pages one after another; closing it after the last page calls the end action.
/// </summary>
public class tutrial_ModalController : common_Controller
{
	public GameObject[] pages;

	int page;
	Action endAction;

	public void setActive(Action in_endAction)
	{
		endAction = in_endAction;
		page = 0;
		ShowPage();
		onModal_Appear();
	}

	public void onPushNext()
	{
		if (page < pages.Length - 1)
		{
			page++;
			ShowPage();
			return;
		}
		onModal_Hide();
		if (endAction != null) endAction();
	}

	void ShowPage()
	{
		for (int i = 0; i < pages.Length; i++) pages[i].SetActive(i == page);
	}
}
