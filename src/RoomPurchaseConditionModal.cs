/*
 * Lists the conditions to buy a room item or extension in a message window over the item's
 * window; it goes when the window closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomPurchaseConditionModal : common_Controller
{
	public void SetActive(List<string> in_capList, GameObject in_parent, RoomContext in_context, MstRoomItemData in_itemData)
	{
		string title = in_itemData != null ? in_itemData.name : "購入条件";
		popOKWindow("購入条件\n\n" + string.Join("\n", in_capList), () => Destroy(this), title);
	}
}
