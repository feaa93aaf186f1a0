using System;
using UnityEngine;

/// <summary>
/// Gets one picture (from the cache or the server), hands it to the caller and removes itself.
/// </summary>
public class ImageDownloadComponent : common_Controller
{
	private Action<Texture2D> callback;

	public void SetActive(string in_path, string in_name, float in_version, Action<Texture2D> in_callback)
	{
		callback = in_callback;
		getImageData(in_path, in_name, in_version);
	}

	public override void setImageData(Texture2D img)
	{
		callback(img);
		Destroy(gameObject);
	}
}
