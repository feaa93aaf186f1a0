using UnityEngine;

/// <summary>
/// An item a band evolution needs: its icon and "having/needed", red while short.
/// </summary>
public class BandEvolvNeedNum : MonoBehaviour
{
	public UISprite itemIcon;
	public UILabel numLabel;

	public void SetActive(NeedEvolvItemInfo in_item)
	{
		itemIcon.spriteName = "item_" + in_item.id.ToString().PadLeft(5, '0');
		numLabel.text = in_item.having + "/" + in_item.num;
		numLabel.color = in_item.having < in_item.num ? Color.red : Color.white;
	}
}
