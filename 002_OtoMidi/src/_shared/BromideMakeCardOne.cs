using UnityEngine;

/// <summary>
/// A card's picture (a "bromide"): its image from the server in myPicture. in_index is the card's
/// place and in_obj the screen that shows it.
/// </summary>
public class BromideMakeCardOne : common_Controller
{
	public UITexture myPicture;
	public CardInfo myCard;

	public void setActive(CardInfo in_card, int in_index, GameObject in_obj)
	{
		myCard = in_card;
		if (in_card.isSet) getImageData("Images/Card/", "card_" + in_card.card_id + ".png");
	}

	public override void setImageData(Texture2D img)
	{
		myPicture.mainTexture = img;
	}
}
