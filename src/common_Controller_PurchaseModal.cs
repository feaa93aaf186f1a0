/*
 * The medal purchase part of a shop modal: the price in medals, the medals held and what is left
 * after paying. Its buy button tells the modal that holds it, and takes no touch while the
 * purchase is sent.
 */
using UnityEngine;

public class common_Controller_PurchaseModal : common_Controller
{
	public UILabel label_price;
	public UILabel label_medal;
	public UILabel label_after;
	public GameObject buyButton;

	public void setActive(int in_price, GameObject in_obj)
	{
		label_price.text = in_price.ToString();
		label_medal.text = UserData.medal.ToString();
		label_after.text = (UserData.medal - in_price).ToString();
		foreach (UIButtonMessage button in buyButton.GetComponentsInChildren<UIButtonMessage>(true)) button.target = in_obj;
	}

	public void setButtonActive(bool in_active)
	{
		foreach (Collider c in buyButton.GetComponentsInChildren<Collider>(true)) c.enabled = in_active;
	}
}
