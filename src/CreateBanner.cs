using UnityEngine;

/// <summary>
/// A banner picture of an event (the boss's on its stage page): the event's image of that name.
/// </summary>
public class CreateBanner : common_Controller
{
	public UITexture textureBanner;

	public void SetActive(string in_path, string in_fileName, float in_version)
	{
		getImageData(in_path, in_fileName, in_version);
	}

	public override void setImageData(Texture2D img)
	{
		textureBanner.mainTexture = img;
		textureBanner.MakePixelPerfect();
	}
}
