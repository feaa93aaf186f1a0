using System;
using UnityEngine;

/// <summary>
/// A help window of images: one image after another; closing it after the last runs the end action.
/// </summary>
public class ReleaseEventTutorialController : common_Controller
{
	public UITexture image;

	Action endAction;
	Texture2D[] textures;
	int page;

	public void setActive(Action in_endAction, Texture2D[] in_textures)
	{
		endAction = in_endAction;
		textures = in_textures;
		page = 0;
		image.mainTexture = textures[page];
		onModal_Appear();
	}

	public void onPushNext()
	{
		if (page < textures.Length - 1)
		{
			page++;
			image.mainTexture = textures[page];
			return;
		}
		onModal_Hide();
		if (endAction != null) endAction();
	}
}
