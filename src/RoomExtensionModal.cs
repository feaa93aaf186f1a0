/*
 * Shows a before/after comparison for a room extension. Init fills the names and price labels from
 * the two RoomExtensionData records, switches the enabled and disabled panels on the after
 * record's enable flag, then starts a two-stage image load. GetImageDataStep requests one image
 * per stage, and the inherited setImageData callback stores each image and moves
 * getImageDataStatus from 0 to 1, so the before image is requested first and the after image only
 * once the before image has arrived. UpDataSale switches between the normal and sale price
 * displays. SetActive should run before OnItemInfoBtn, because that handler reads the stored
 * context and shop modal.
 */
using System;
using UnityEngine;

public class RoomExtensionModal : PrefabBehaviour
{
    private RoomContext context;
    [SerializeField]
    private RoomShopItemDataView shopItemDataViewBefore;
    [SerializeField]
    private RoomShopItemDataView shopItemDataViewAfter;
    [SerializeField]
    private UITexture beforeItemImg;
    [SerializeField]
    private UILabel beforeItemName;
    [SerializeField]
    private UITexture afterItemImg;
    [SerializeField]
    private UILabel afterItemName;
    [SerializeField]
    private GameObject afterIconSaleObj;
    [SerializeField]
    private UISprite spIconConsume;
    [SerializeField]
    private GameObject normalObj;
    [SerializeField]
    private UILabel txtNormalConsumeNum;
    [SerializeField]
    private GameObject SaleObj;
    [SerializeField]
    private UILabel txtSaleNormalConsumeNum;
    [SerializeField]
    private UILabel txtSaleConsumeNum;
    [SerializeField]
    private GameObject obExtensionEnable;
    [SerializeField]
    private GameObject obExtensionDisable;

    private RoomExtensionData before;
    private RoomExtensionData after;
    /// <summary>
    /// Stage of the image load: 0 while waiting for the before image, 1 once it is set and the
    /// after image has been requested. GetImageDataStep and setImageData both read it to decide
    /// which texture an incoming image belongs to.
    /// </summary>
    private int getImageDataStatus;

    private RoomShopItemModal roomShopItemModal;

    /// <summary>
    /// A null context returns at once, leaving any earlier context and modal in place.
    /// </summary>
    public void SetActive(RoomContext in_context,  RoomShopItemModal in_modalSelecter)
    {
        if (in_context == null)
            return;

        context = in_context;
        roomShopItemModal = in_modalSelecter;
    }

    public void Init(RoomExtensionData in_before, RoomExtensionData in_after, Action<RoomShopItemData> in_callbackItemInfo)
    {
        if (in_after.enable)
        {
            after = in_after;
            afterItemName.text = in_after.name;

            spIconConsume.spriteName = RoomUtil.GetSpriteName(in_after.consume_category_id, in_after.consume_item_id);

            // Both the normal and the sale price labels are filled here; UpDataSale later decides
            // which group is visible.
            txtNormalConsumeNum.text = in_after.price.ToString();
            txtSaleNormalConsumeNum.text = in_after.price.ToString();
            txtSaleConsumeNum.text = in_after.sale_price.ToString();
            spIconConsume.spriteName = RoomUtil.GetSpriteName(in_after.consume_category_id, in_after.consume_item_id);
            spIconConsume.MakePixelPerfect();
        }
        else
        {
        }
        // after is stored even when the extension is disabled, because UpDataSale and
        // GetImageDataStep read it in every case.
        after = in_after;
        obExtensionEnable.SetActive(in_after.enable);
        obExtensionDisable.SetActive(!in_after.enable);
        before = in_before;
        // Resetting the stage to 0 before GetImageDataStep makes the first image that arrives go
        // to the before texture.
        getImageDataStatus = 0;
        beforeItemName.text = in_before.name;
        GetImageDataStep();
        UpDataSale();
    }

    public void UpDataSale()
    {
        // The sale end is passed as a string to RoomUtil.IsLimitCheck; a true result shows the
        // sale badge and the sale price group, otherwise the normal price group is shown.
        if (RoomUtil.IsLimitCheck(after.sale_end.ToString()))
        {
            afterIconSaleObj.SetActive(true);
            normalObj.SetActive(false);
            SaleObj.SetActive(true);
        }
        else
        {
            afterIconSaleObj.SetActive(false);
            normalObj.SetActive(true);
            SaleObj.SetActive(false);
        }
    }

    public void OnItemInfoBtn()
    {
        // Opens the info modal under context.modalParent and hands it both records and the shop
        // modal stored by SetActive.
        RoomShopRoomInfoModal modal = Load<RoomShopRoomInfoModal>("Prefabs/Room/Modal/Shop/RoomShopRoomInfoModal", context.modalParent);
        modal.SetActive(context, before, after, roomShopItemModal);
    }

	public void ChangeActive(bool in_active)
	{
		base.gameObject.SetActive(in_active);
	}

	private void GetImageDataStep()
	{
		// Both stages use this folder; the file name is room_extend_item_id plus .png, so an id of
		// 12 requests 12.png.
		string path = "Images/Room/Extension/";
		switch (this.getImageDataStatus)
		{
		case 0:
			this.getImageData(path, this.before.room_extend_item_id + ".png");
			break;
		case 1:
			// When the after extension is disabled, no after image is requested and afterItemImg
			// is left as it was.
			if (this.after.enable)
			{
				this.getImageData(path, this.after.room_extend_item_id + ".png");
			}
			break;
		}
	}

	public override void setImageData(Texture2D img)
	{
		switch (this.getImageDataStatus)
		{
		case 0:
			this.beforeItemImg.mainTexture = img;
			this.beforeItemImg.MakePixelPerfect();
			// Advancing to 1 and calling GetImageDataStep chains the after image request onto the
			// arrival of the before image.
			this.getImageDataStatus++;
			this.GetImageDataStep();
			break;
		case 1:
			this.afterItemImg.mainTexture = img;
			this.afterItemImg.MakePixelPerfect();
			// The stage is not advanced here, so any later image also goes to afterItemImg.
			break;
		}
	}
}
