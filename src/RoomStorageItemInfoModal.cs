/*
 * Info modal for a stored item. SetActive picks the layout from the item's size, keeps the
 * context, the item and three callbacks, refreshes the storage list, then SetData fills the title,
 * rare mark, owned count, price and sell buttons. The place, sell and close buttons each run their
 * optional callback and then hide.
 */
using System;
using UnityEngine;

public class RoomStorageItemInfoModal : RoomItemInfoModal
{
    #region SerializeField

    #region Label
    [Header("--その他---------------")]
    [SerializeField]
    private UILabel txtItemSoundoll;                             // 値段　ソウル
    [SerializeField]
    private UILabel txtItemPossession;                           // 所持数表示
    #endregion

    #region OtherButton
    // このModalでしかつかわないボタン類
    // OnSetFurniture()で設置を直接は行っているので、呼び出し元指定は存在しない
    [SerializeField]
    private GameObject objPurchaseBtn;           // フラグ次第で表示変更
    [SerializeField]
    private GameObject objNotPurchase;           // 売却不可（フラグと連動して固定ボタンを配置）
    [SerializeField]
    private GameObject objSellBtnYes;            // いつものボタンを押したときの呼び出し先分岐用
    [SerializeField]
    private GameObject objSellBtnNo;             // 売却不可時に表示（売却ボタンの見た目戻す→売却フラグ確認が処理）
    #endregion

    [SerializeField]
    private UILabel txtLabelName;
    #endregion

    #region Method


    public System.Action<UserRoomItemData> callBackOnSetFurniture;
    public System.Action<UserRoomItemData> callBackOnSell;
    public System.Action callBackClose;

    #endregion

    private UserRoomItemData userItemData;


    public void SetActive(RoomContext in_context, UserRoomItemData in_itemData, Action<UserRoomItemData> in_callBackOnSetFurniture, Action<UserRoomItemData> in_callBackOnSell, Action in_callBackClose)
    {
        bool isLargeItem = in_context.IsLargeModal(in_itemData.mstItem.width, in_itemData.mstItem.height, in_itemData.mstItem.depth);
        // The size check on width, height and depth selects the layout passed to the base setup.
        base.SetActive(isLargeItem, in_itemData.mstItem);

        // Assigns the context field this class uses.
        this.context = in_context;

        // ユーザー情報渡し
        this.userItemData = in_itemData;

        // 設置ボタンを押したときの呼び出し先を登録する
        this.callBackOnSetFurniture = in_callBackOnSetFurniture;
        // Each stored callback may be null; its button then only hides the modal.
        this.callBackOnSell = in_callBackOnSell;

        // 「とじる」ボタンを押したときの呼び出し先を登録する
        this.callBackClose = in_callBackClose;

        // 倉庫データ更新
        UpDateStorageList();

        // Runs after the storage refresh because SetPossession reads storageItemList.
        SetData();
    }

    #region ButtonEvent //Override
    protected override void SetData()
    {
        // The base data is filled first; the lines below add the title and other fields from
        // itemData.
        base.SetData();

        this.SetTitle(this.itemData.name);
        // The rare flag drives the limited display.
        this.SetLimit(this.itemData.is_rare);

        // Owned and limit counts are drawn before the price.
        this.SetPossession();

        // 値段をセットする
        this.txtItemSoundoll.text = RoomUtil.GetMaxLimit(itemData.sale_price, 9999999);

        // The sell buttons are switched before the price block is filled.
        this.SetSellEnable();

        //料金データに値を入れる
        this.SetPriceData("売却価格", (int)UserData.CONSUME.COIN, 0, itemData.sale_price);
    }

    /// <summary>
    /// 所持数数値をセットするメソッド
    /// </summary>
    private void SetPossession()
    {
        // The owned count is the number of stored entries for this room_item_id; the limit comes
        // from the user count cache.
        int possessionValue = storageItemList[itemData.room_item_id].Count;
        // For example, 2 owned with a limit of 10 is shown as "002 / 010".
        int possessionLimit = RoomDataCache.user.count[itemData.room_item_id].count;

        string value = possessionValue.ToString("D3");
        string limit = possessionLimit.ToString("D3");

        txtItemPossession.text = value + " / " + limit;
    }

    private void SetSellEnable()
    {
        // 売却不可のアイテムならボタンの表示を切り替える
        if (userItemData.mstItem.is_unsaleable)
        {
            // Unsaleable items show the disabled sell button in place of the active one.
            objSellBtnYes.SetActive(false);
            objSellBtnNo.SetActive(true);
        }
        else
        {
            objSellBtnYes.SetActive(true);
            objSellBtnNo.SetActive(false);
        }
    }

    /// <summary>
    /// 配置するを押した時の処理
    /// </summary>
    public void OnSetFurniture()
    {
        // Runs the place action with the stored item before hiding.
        if(callBackOnSetFurniture != null)
        {
            callBackOnSetFurniture(userItemData);
        }

        HideModal();
    }

    /// <summary>
    /// 売却ボタンを押下
    /// </summary>
    public void OnSell()
    {
        // Runs the sell action with the stored item before hiding.
        if (callBackOnSell != null)
        {
            callBackOnSell(userItemData);
        }

        HideModal();
    }

    /// <summary>
    /// 閉じるボタンを押下
    /// </summary>
    public void OnCloas()
    {
        // Runs the close action before hiding.
        if (callBackClose != null)
        {
            callBackClose();
        }

        HideModal();
    }
    #endregion // ButtonEvents
}
