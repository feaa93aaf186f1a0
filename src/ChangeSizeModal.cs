/*
 * A room item window in two layouts: a large item is shown in the large one, any other in the
 * small one. SetActive picks the layout and loads the item's picture into it.
 */
using UnityEngine;

public class ChangeSizeModal : RoomModalBase
{
	[SerializeField]
	private GameObject objLarge;
	[SerializeField]
	private GameObject objSmall;
	[SerializeField]
	private UILabel labelLargeTitle;
	[SerializeField]
	private UILabel labelSmallTitle;
	[SerializeField]
	private UITexture imgLarge;
	[SerializeField]
	private UITexture imgSmall;

	protected MstRoomItemData itemData;
	protected bool isLarge;

	public void SetActive(bool in_isLarge, MstRoomItemData in_itemData)
	{
		base.SetActive();
		isLarge = in_isLarge;
		itemData = in_itemData;
		objLarge.SetActive(isLarge);
		objSmall.SetActive(!isLarge);
		getImageData("Images/Room/", itemData.room_item_id + ".png");
	}

	protected void SetTitle(string in_title)
	{
		labelLargeTitle.text = in_title;
		labelSmallTitle.text = in_title;
	}

	public override void setImageData(Texture2D img)
	{
		UITexture texture = isLarge ? imgLarge : imgSmall;
		texture.mainTexture = img;
		texture.MakePixelPerfect();
	}
}
