using UnityEngine;

/// <summary>
/// An item button of the band and archive lists: shows the item (its picture on the
/// "ItemButton/Background" sprite, attribute and rarity icons); a long press shows the
/// item's detail window.
/// </summary>
public class common_MakeItemIcon : common_MakeIconBase
{
	public ItemInfo myItem = new ItemInfo();

	/// <summary>
	/// The item can be chosen here (false shows it for reference only).
	/// </summary>
	public bool dispFlg = true;

	public int itemID
	{
		get { return myItem.id; }
	}

	public void setActive(int in_num, ItemInfo in_item)
	{
		myItem = in_item;
		det_flg = false;
		changeButtonImage(gameObject, in_item.id != 0 ? "item_" + in_item.id.ToString().PadLeft(5, '0') : "item_00000", "ItemButton/Background");
		changeButtonImage(gameObject, masterInfo.getElement_Image(in_item.zokusei_id), "elementIcon");
		changeButtonImage(gameObject, "rank_" + in_item.rare_id, "rankIcon");
	}

	public override void callDetail()
	{
		if (myItem.id == 0) return;
		GameObject modal = InstantiateObjects("Prefabs/C_CommonItems/", "C7_Modal_ItemDetail", ObjectManager.Instance.MainAnchor);
		modal.GetComponent<common_Controller_ItemModal>().setActive(myItem, gameObject);
	}

	/// <summary>
	/// The item was just got (a result's list of gifts).
	/// </summary>
	public bool kakutoku_flg;
}
