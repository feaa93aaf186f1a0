using System;
using UnityEngine;

/// <summary>
/// Shows pictures one after another (a tutorial's pages, an event gacha's gifts): the next button
/// turns the page, and after the last the window closes and in_onEnd (when given) is told.
/// </summary>
public class ReleaseEventTutorialController : common_Controller
{
	public UITexture texturePage;

	Texture2D[] textures;
	int pageIndex;
	Action onEnd;

	void Update()
	{
		checkEnd();
	}

	public void setActive(Action in_onEnd, Texture2D[] in_textures)
	{
		onEnd = in_onEnd;
		textures = in_textures;
		pageIndex = 0;
		ShowPage();
		onModal_Appear();
	}

	void ShowPage()
	{
		texturePage.mainTexture = textures[pageIndex];
		texturePage.MakePixelPerfect();
	}

	void OnPushNext()
	{
		if (pageIndex + 1 < textures.Length)
		{
			pageIndex++;
			ShowPage();
			return;
		}
		onModal_Hide();
		if (onEnd != null) onEnd();
	}
}
