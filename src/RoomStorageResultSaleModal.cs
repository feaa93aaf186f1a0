/*
 * Shows the name and count of sold furniture. On close, either by button or through
 * androidCallback, it runs the caller's callback before hiding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomStorageResultSaleModalDisplayOption : RoomModalDisplayOptionBase
{
	public Action<Dictionary<int,List<UserRoomItemData>>,int> callbackFurnitureConfirm;
}

public class RoomStorageResultSaleModal : ModalController
{
	[SerializeField] private UILabel itemLabel;
	private Action callBackCloas;
	public void SetActive( RoomContext in_context, MstRoomItemData in_itemData, int in_sellCount, Action in_callBackCloas)
	{
		base.SetActive();

		callBackCloas = in_callBackCloas;
		SetItemLabel(in_itemData.name,in_sellCount);
		androidCallback = OnCloas;

	}

	private void SetItemLabel(string in_item,int in_value)
	{
		// D3 pads the count to at least three digits: a chair sold 7 times reads "Chair", a line
		// break, then "x007 個", and 1234 keeps all four digits.
		this.itemLabel.text = in_item + "\nx" + in_value.ToString("D3") + " 個";
	}

	public void OnCloas()
	{
		if(null != callBackCloas) callBackCloas();
		base.onModal_Hide();
	}
}
