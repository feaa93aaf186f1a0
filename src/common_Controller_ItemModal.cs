using UnityEngine;

/// <summary>
/// The item detail window (C7_Modal_ItemDetail): the item's name, description and count. Opened
/// to choose (setActive_select), its decide button tells the caller "close_ItemDecide".
/// </summary>
public class common_Controller_ItemModal : common_Controller
{
	public UILabel nameLabel;
	public UILabel textLabel;
	public UILabel countLabel;
	public GameObject decideButton;

	GameObject called_obj;

	public void setActive(ItemInfo in_item, GameObject in_called)
	{
		setActive_select(in_item, false, in_called);
	}

	public void setActive_select(ItemInfo in_item, bool in_decide, GameObject in_called)
	{
		called_obj = in_called;
		if (nameLabel != null) nameLabel.text = in_item.name;
		if (textLabel != null) textLabel.text = in_item.text;
		if (countLabel != null) countLabel.text = in_item.item_cnt.ToString();
		if (decideButton != null) decideButton.SetActive(in_decide);
		onModal_Appear();
	}

	public void onPushDecide()
	{
		onModal_Hide();
		called_obj.SendMessage("close_ItemDecide", SendMessageOptions.DontRequireReceiver);
	}

	public void onPushClose()
	{
		onModal_Hide();
	}
}
