/*
 * The detail of a card got from a gacha: its picture and name, and whether it is new.
 */
using System;
using UnityEngine;

public class GachaResultModal : common_Controller
{
	public UITexture cardTexture;
	public UILabel cardName;
	public GameObject newIcon;

	private Action callbackClose;

	public void SetActive(CardInfo in_card, bool in_newFlg, Action in_callbackClose)
	{
		callbackClose = in_callbackClose;
		androidCallback = OnPushCloseButton;
		onModal_Appear();
		cardName.text = in_card.name;
		newIcon.SetActive(in_newFlg);
		getImageData("Images/Card/", in_card.getImageL_name() + ".png", in_card.version);
	}

	public override void setImageData(Texture2D img)
	{
		cardTexture.mainTexture = img;
		cardTexture.MakePixelPerfect();
	}

	void OnPushCloseButton()
	{
		if (callbackClose != null) callbackClose();
		onModal_Hide();
	}
}
