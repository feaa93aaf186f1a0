using UnityEngine;

/// <summary>
/// A card (bromide): its picture (Images/Card/card_&lt;id&gt;.png, none for an empty slot), name and
/// level; a tap shows the card's detail window unless tapDispModal is off.
/// </summary>
public class BromideMakeCardOne : common_Controller
{
	public UITexture myPicture;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public bool tapDispModal = true;
	public CardInfo myCard;

	public void setActive(CardInfo in_card, int in_index, GameObject in_called)
	{
		myCard = in_card;
		calledObject = in_called;
		if (nameLabel != null) nameLabel.text = in_card.name;
		if (levelLabel != null) levelLabel.text = "Lv." + in_card.level;
		if (myPicture != null && in_card.isSet) getImageData("Images/Card/", "card_" + in_card.card_id.ToString().PadLeft(5, '0') + ".png");
	}

	public override void setImageData(Texture2D img)
	{
		myPicture.mainTexture = img;
		if (calledObject != null) calledObject.SendMessage("setImageEnd", SendMessageOptions.DontRequireReceiver);
	}

	void OnPushCard()
	{
		if (!tapDispModal) return;
		GameObject detail = InstantiateObjects("Prefabs/C_CommonItems/", "C3_BromideDetail", ObjectManager.Instance.MainAnchor);
		detail.GetComponent<BromideDetailController>().setActive(myCard, gameObject);
	}

	/// <summary>
	/// Told "setImageEnd" once the card's picture is shown.
	/// </summary>
	GameObject calledObject;
}
