/*
 * A row's picture loaded by name (from the cache or the server) into its texture.
 */
using System;
using UnityEngine;

public class ImageLoadComponent : common_Controller
{
	[SerializeField]
	private UITexture texture;

	private bool isPixelPerfect;
	private Action callbackLoaded;

	public void SetActive(string in_path, string in_fileName, bool in_isPixelPerfect, Action in_callbackLoaded)
	{
		isPixelPerfect = in_isPixelPerfect;
		callbackLoaded = in_callbackLoaded;
		getImageData(in_path, in_fileName);
	}

	public override void setImageData(Texture2D img)
	{
		texture.mainTexture = img;
		if (isPixelPerfect) texture.MakePixelPerfect();
		if (callbackLoaded != null) callbackLoaded();
	}
}
