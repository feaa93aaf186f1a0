using UnityEngine;

/// <summary>
/// A tour event's details: its banner and its text.
/// </summary>
public class TourEventDetailModal : common_Controller
{
	public UILabel detailLabel;
	public UITexture bannerTexture;

	public void SetActive(string in_text, Texture2D in_banner)
	{
		detailLabel.text = in_text;
		bannerTexture.mainTexture = in_banner;
		onModal_Appear();
	}
}
