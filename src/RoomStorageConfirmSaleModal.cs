/*
 * Confirms how many of one stored item to sell. SetActive picks the layout from the item's size,
 * reads the unit sale price, refreshes the storage list, takes the owned count from it and the
 * limit from the user count cache, and starts at a count of 1. The increase and decrease buttons
 * keep the count between 1 and the owned count and redraw the total. OK passes the count to the
 * caller and hides.
 */
using System;
using UnityEngine;

public class RoomStorageConfirmSaleModal : ChangeSizeModal
{
    #region SerializeField

    #region Label
    [Header("--その他---------------")]
    [SerializeField]
    private UILabel txtItemName;                                                                    // アイテム名
    [SerializeField]
    private UILabel txtItemPossession;                                                              // 所持数表示
    [SerializeField]
    private UILabel txtItemSellCount;                                                               // 売却数表示
    [SerializeField]
    private UILabel txtItemSellPrice;                                                               // 売却価格表示
    #endregion

    #endregion

    #region Field
    // 売却数とそれによる値段を保持しておく変数
    private int price_sum;
    private int price;
    private int sellCount;
    private int possessionValue;
    private int possessionLimit;
    private Action<int> callBackSellConfirm;
    #endregion


    /// <summary>
    /// 親から呼ぶ場合はこちら
    /// </summary>
    /// <param name="in_context"></param>
    /// <param name="in_itemData"></param>
    /// <param name="in_SellConfirm"></param>
    public void SetActive(RoomContext in_context, UserRoomItemData in_itemData, Action<int> in_SellConfirm)
    {
        bool isLargeItem = in_context.IsLargeModal(in_itemData.mstItem.width, in_itemData.mstItem.height, in_itemData.mstItem.depth);
        base.SetActive(isLargeItem, in_itemData.mstItem);

        // Later steps read the master item through itemData. UpDateStorageList below must run
        // before storageItemList is read for the owned count.
        itemData = in_itemData.mstItem;
        // 名前をセットする
        txtItemName.text = itemData.name;

        // 値段をセットする
        price = itemData.sale_price;

        // 倉庫データ更新
        UpDateStorageList();

        // 所持数をセットする
        possessionValue = this.storageItemList[itemData.room_item_id].Count;

        // 限界所持数をセットする
        possessionLimit = RoomDataCache.user.count[itemData.room_item_id].count;

        // Receives the chosen sell count; may be null.
        this.callBackSellConfirm = in_SellConfirm;

        // 売却数を1に設定
        sellCount = 1;

        // 数値の設定
        SetPossession();
        // The first price and count shown are for a count of 1.
        SetSellPrice();
        SetSellCount();
    }

    /// <summary>
    /// 売却数増加
    /// </summary>
    public void OnIncrease()
    {
        sellCount++;

        // Clamped after incrementing: with 3 owned, 3 becomes 4 and is set back to 3. With 0 owned
        // the count drops to 0.
        if (sellCount > possessionValue)
        {
            sellCount = possessionValue;
        }

        SetSellPrice();
        SetSellCount();
    }

    /// <summary>
    /// 売却数減少
    /// </summary>
    public void OnDecrease()
    {
        sellCount--;

        // The count never goes below 1.
        if (sellCount < 1)
        {
            sellCount = 1;
        }

        SetSellPrice();
        SetSellCount();
    }

    /// <summary>
    /// 所持数をセットするメソッド
    /// </summary>
    private void SetPossession()
    {
        string value = possessionValue.ToString("D3");
        string limit = possessionLimit.ToString("D3");

        txtItemPossession.text = value + " / " + limit;
    }

    /// <summary>
    /// 売却価格をセットするメソッド
    /// </summary>
    private void SetSellPrice()
    {
        // The total is unit price times count, for example 120 × 3 = 360.
        price_sum = price * sellCount;

        // Shown as a coin amount with the sell-price heading.
        SetPriceData("売却価格", (int)UserData.CONSUME.COIN, 0, price_sum);
    }

    /// <summary>
    /// 売却数をセットするメソッド
    /// </summary>
    private void SetSellCount()
    {
        // Concatenation with an empty string turns the count into label text.
        txtItemSellCount.text = "" + sellCount;
    }

    /// <summary>
    /// OKボタンを押下
    /// </summary>
    public void OnSellConfirm()
    {
        if (callBackSellConfirm != null)
        {
            // Passes the chosen count, then hides whether or not a callback was set.
            callBackSellConfirm(sellCount);
        }

        HideModal();
    }
}
