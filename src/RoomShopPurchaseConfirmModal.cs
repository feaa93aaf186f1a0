/*
 * Shows the purchase confirmation for one shop item. SetActive picks the layout from the item's
 * dimensions, fills the name, the owned count and the price, and keeps the item, the storage flag
 * and a purchase action. The purchase button passes the storage flag and the item to that action,
 * then hides the modal; the close path only hides it.
 */
using UnityEngine;
using System;

public class RoomShopPurchaseConfirmModal : ChangeSizeModal
{
    #region SerializeField

    #region Label
    [Header("--その他---------------")]
    [SerializeField]
    private UILabel txtItemName;                                                                    // アイテム名
    [SerializeField]
    private UILabel txtPossessionValue;                                                             // 所持数値
    [SerializeField]
    private UILabel txtBeforeUserMoney;                                                              // 価格から所持数を引いた数値 
    [SerializeField]
    private UILabel txtAfterUserMoney;                                                               // 購入後の所持数
    #endregion

    #endregion


    private MstRoomItemData roomItemData;
    private RoomShopItemData shopItemData;
    private bool isStorage;
    private string message;
    /// <summary>
    /// May be null; the purchase button then only hides the modal.
    /// </summary>
    private Action<bool, RoomShopItemData> purchaseAndStorage;

    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="in_context">In_context.</param>
    /// <param name="in_shopItemData">In_shop item data.</param>
    /// <param name="in_IsStorage">In_is storage.</param>
    /// <param name="in_PurchaseAndStorage">In_purchase and storage.</param>
    /// <param name="in_callbackCloas">In_callbackCloas.</param>
    public void SetActive(RoomContext in_context, RoomShopItemData in_shopItemData, bool in_IsStorage, Action<bool, RoomShopItemData> in_PurchaseAndStorage, Action in_callbackCloas)
    {
        //RoomModalの設定
        bool isLargeItem = in_context.IsLargeModal(in_shopItemData.mstItem.width, in_shopItemData.mstItem.height, in_shopItemData.mstItem.depth);
        // The size check on width, height and depth picks the layout passed to the base setup.
        base.SetActive(isLargeItem, in_shopItemData.mstItem);

        this.shopItemData = in_shopItemData;
        this.isStorage = in_IsStorage;

        //ボタン設定
        this.purchaseAndStorage = in_PurchaseAndStorage;

        //Label設定
        this.txtItemName.text = RoomDataCache.mst.item[this.shopItemData.item_id].name;

        //所持数の取得
        string possessionValue = this.shopItemData.user_count.ToString("D3");
        // The owned count is padded to three digits, so 7 becomes "007" before the limit text is
        // appended.
        string possessionLimit = this.shopItemData.GetMaxCountStr();

        // Shown as owned over limit, for example "007 / " followed by the limit string.
        this.txtPossessionValue.text = possessionValue + " / " + possessionLimit;

        //価格の設定
        if (this.shopItemData.is_sale)
        {
            // While the item is on sale, the sale price replaces the regular one; the currency
            // comes from the consume category and item ids.
            SetPriceData(this.shopItemData.consume_category_id, this.shopItemData.consume_item_id, this.shopItemData.sale_price);
        }
        else
        {
            SetPriceData(this.shopItemData.consume_category_id, this.shopItemData.consume_item_id, this.shopItemData.price);
        }

        // Android端末の戻るボタンを押した時の処理を決定する
        androidCallback = OnCloas;
    }

    /// <summary>
    /// 投げられた購入確認モーダルを消す処理
    /// </summary>
    public void OnCloas()
    {
        // Closing runs no callback.
        onModal_Hide();
    }

    /// <summary>
    /// 購入して倉庫に仕舞うボタンを押した時の処理
    /// </summary>
    public void OnPurchaseBtn()
    {
        // The stored storage flag and item are passed on exactly as SetActive received them.
        if (this.purchaseAndStorage != null)
        {
            this.purchaseAndStorage(this.isStorage, this.shopItemData);
        }
        // Hides after the action, whether or not one was set.
        onModal_Hide();
    }
}
