/*
 * Fills one shop item cell from a RoomShopItemData. Init stores the context and item and calls
 * SetData, which loads the item image, sets its scale, and fills the name, price, the sale, new
 * and limited badges, and the currency icon. Init then stores the callback that OnInfoBtn passes
 * the item to.
 */
using System;
using UnityEngine;

public class RoomShopItemDataView : PrefabBehaviour
{
    public UILabel txtItemName;
    public UILabel txtItemInfo;

    public UILabel txtNormalMoneyNum;
    public UILabel txtSaleBeforeMoneyNum;
    public UILabel txtSaleAfterMoneyNum;

    [SerializeField]
    private UISprite spIconConsume;

    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject sale;
    [SerializeField]
    private GameObject iconSale;
    [SerializeField]
    private GameObject iconNew;
    [SerializeField]
    private GameObject iconLimit;
    [SerializeField]
    private GameObject objImgItem;
    [SerializeField]
    private ImageLoadComponent imgComponent;

    private RoomContext context;
    private RoomShopItemData itemData;
    private Action<RoomShopItemData> callbackItemInfo;

    private void OnInfoBtn()
    {
        callbackItemInfo(itemData);
    }

    public void Init(RoomContext in_context, RoomShopItemData itemData, Action<RoomShopItemData> callbackItemInfo)
    {
        context = in_context;
        this.itemData = itemData;
        SetData();
        // The callback is stored after SetData has run; SetData itself does not use it.
        this.callbackItemInfo = callbackItemInfo;
    }

    private void SetData()
    {
		this.imgComponent.SetActive("Images/Room/", this.itemData.mstItem.room_item_id + ".png", true, null);
		// Items that context.IsLargeModal judges large by width, height and depth are drawn at
		// 0.35 scale, and all others at 0.5.
		if (this.context.IsLargeModal(this.itemData.mstItem.width, this.itemData.mstItem.height, this.itemData.mstItem.depth))
		{
			this.objImgItem.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
		else
		{
			this.objImgItem.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		if (common_Controller.connectModal != null)
		{
			common_Controller.connectModal.GetComponent<message_Controller_Modal_Loading>().setText("素材をダウンロード中・・・");
		}
		this.txtItemName.text = this.itemData.mstItem.name;
		// A price of 0 takes precedence over is_sale: every price label shows the free text and
		// only the normal group is visible, even if a sale price exists.
		if (this.itemData.price == 0)
		{
			this.txtNormalMoneyNum.text = "無料";
			this.txtSaleBeforeMoneyNum.text = "無料";
			this.txtSaleAfterMoneyNum.text = "無料";
			this.normal.SetActive(true);
			this.sale.SetActive(false);
			this.iconSale.SetActive(false);
		}
		else if (this.itemData.is_sale)
		{
			this.normal.SetActive(false);
			this.sale.SetActive(true);
			this.iconSale.SetActive(true);
			// N0 groups thousands and drops decimals, so 12000 becomes 12,000 under an English
			// culture.
			this.txtSaleBeforeMoneyNum.text = this.itemData.price.ToString("N0");
			this.txtSaleAfterMoneyNum.text = this.itemData.sale_price.ToString("N0");
		}
		else
		{
			this.normal.SetActive(true);
			this.sale.SetActive(false);
			this.iconSale.SetActive(false);
			this.txtNormalMoneyNum.text = this.itemData.price.ToString("N0");
		}
		if (this.itemData.is_new)
		{
			this.iconNew.SetActive(true);
		}
		else
		{
			this.iconNew.SetActive(false);
		}
		// A rare item shows the limited badge and hides the new badge, so rarity overrides is_new.
		if (this.itemData.mstItem.is_rare)
		{
			this.iconLimit.SetActive(true);
			this.iconNew.SetActive(false);
		}
		else
		{
			this.iconLimit.SetActive(false);
		}
		this.txtItemName.text = this.itemData.mstItem.name;
		this.spIconConsume.spriteName = RoomUtil.GetSpriteName(this.itemData.consume_category_id, this.itemData.consume_item_id);
		this.spIconConsume.MakePixelPerfect();
    }
}
