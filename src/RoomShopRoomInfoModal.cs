/*
 * Shows a room extension and handles its purchase. SetActive stores the context, the parent shop
 * modal and the after-extension data, then SetData loads the image and fills the labels and price.
 * Purchasing checks currency first: a shortage opens an error modal whose buy action opens the
 * stone shop; otherwise an OK/Cancel dialog appears. OK sends the extend request; on success the
 * context fetches the extended room data and then starts the extension animator with the parent
 * shop modal.
 */
using UnityEngine;

public class RoomShopRoomInfoModal : RoomModalBase
{
    #region SerializeField

    #region Label
    [SerializeField]
    private UILabel txtItemName;                                                                    // アイテム名
    [SerializeField]
    private UILabel txtPossessionValue;                                                             // 所持数値
    [SerializeField]
    private UILabel txtItemDescription;                                                             // アイテム解説
    [SerializeField]
    private UILabel txtItemSkill;                                                                   // 特殊効果
    [SerializeField]
    private UILabel txtItemArea;                                                                    // サイズ情報(家具は3Dだが部屋拡張は2D表示のモーダルで辻褄を合わせることにする)
    [SerializeField]
    private UILabel txtItemHeight;                                                                  // サイズ情報(家具は3Dだが部屋拡張は2D表示のモーダルで辻褄を合わせることにする)
    #endregion

    #region Image
    [SerializeField]
    private GameObject normalItem;                                                                // 通常家具
    [SerializeField]
    private GameObject extendItem;                                                                // 拡張用家具
    #endregion

    #endregion

    #region Fields
    private RoomContext context;
    // Room関係のサーバーデータ
    private RoomExtensionData after;                        // 拡張規模後

    /// <summary>
    /// Kept only to hand on to the extension animator.
    /// </summary>
    private RoomShopItemModal roomShopItemModal;
    #endregion

    #region Cache
    [SerializeField]
    private UITexture imgItem;
    #endregion

    public void SetActive(RoomContext in_context, RoomExtensionData in_before, RoomExtensionData in_after, RoomShopItemModal in_modalSelecter)
    {
        base.SetActive();
        this.context = in_context;

        this.roomShopItemModal = in_modalSelecter;

        //データ受け取り
        this.after = in_after;

        SetData();
    }

    private void SetData()
    {
        // The image file is named by the after data's room_extend_item_id.
        getImageData("Images/Room/Extension/", after.room_extend_item_id + ".png");

        // ラベル設定
        this.txtItemName.text = this.after.name;

        this.txtItemDescription.text = this.after.description;

        string width = after.width.ToString();
        string depth = after.depth.ToString();
        // For example, width 12 and depth 10 give "床 12x10"; the height label uses the raw height
        // value.
        this.txtItemArea.text = "床 " + width + "x" + depth;
        this.txtItemHeight.text = "高さ " + after.height;

        // The maximum floor size is fixed at 18 by 18 here.
        string maxWidth = 18f.ToString();
        string maxDepth = 18f.ToString();
        // Values are padded to two digits, so width 8 and depth 10 give "08/10", and the full
        // label reads "08/10/18/18".
        string value1 = after.width.ToString("D2");
        string value2 = after.depth.ToString("D2");

        string enlargineValue = value1 + "/" + value2;
        string enlargineLimit = string.Format("{0}/{1}", maxWidth, maxDepth);

        //部屋の大きさを入力
        this.txtPossessionValue.text = enlargineValue + "/" + enlargineLimit;

        //料金データに値を入れる
        if (after.is_sale)
        {
            // While the extension is on sale, the sale price replaces the regular price.
            SetPriceData(after.consume_category_id, after.consume_item_id, after.sale_price);
        }
        else
        {
            SetPriceData(after.consume_category_id, after.consume_item_id, after.price);
        }
    }

    /// <summary>
    /// 購入ボタンを押した時の処理
    /// </summary>
    public void OnPurchaseRoom()
    {
        // A coin or stone shortage opens the matching error modal; PERMIT or any other status goes
        // on to confirmation.
        switch (isPurchaseCheck(this.after))
        {
            case AvatarEditDefine.PURCHASE_STATUS.NO_COIN:
                ShortPurchaseError((int)UserData.CONSUME.COIN);
                break;

            case AvatarEditDefine.PURCHASE_STATUS.NO_STONE:
                ShortPurchaseError((int)UserData.CONSUME.STONE);
                break;

            default:
                // OK runs OnOk and cancel runs OnClose; this modal hides as soon as the dialog
                // opens.
                popOKCancelWindow("ルームを拡張します。よろしいですか。", OnOk, OnClose);
                onModal_Hide();
                break;
        }
    }

    /// <summary>
    /// 通貨が足りるか判定
    /// </summary>
    /// <returns>The purchase check.</returns>
    /// <param name="in_data">In_data.</param>
    protected AvatarEditDefine.PURCHASE_STATUS isPurchaseCheck(RoomExtensionData in_data)
    {
        //購入に足りるか判定
        int tCoin = UserData.soundoll;
        // Coins are read from soundoll and stones from medal.
        int tStone = UserData.medal;

        int total_cost;
        // The cost is the sale price while on sale, otherwise the regular price.
        if (in_data.is_sale)
        {
            total_cost = in_data.sale_price;
        }
        else
        {
            total_cost = in_data.price;
        }

        //石で購入
        if (in_data.consume_category_id == (int)UserData.CONSUME.STONE)
        {
            // Equal balance is enough: 300 stones against a cost of 300 passes, 299 does not.
            if (tStone < total_cost)
            {
                return AvatarEditDefine.PURCHASE_STATUS.NO_STONE;
            }
        }
        //ゲーム内通貨で購入
        else if (in_data.consume_category_id == (int)UserData.CONSUME.COIN)
        {
            //コインが足りないとき
            if (tCoin < total_cost)
            {
                return AvatarEditDefine.PURCHASE_STATUS.NO_COIN;
            }
        }

        // Only the stone and coin categories are checked; any other consume category always
        // returns PERMIT.
        return AvatarEditDefine.PURCHASE_STATUS.PERMIT;
    }

    /// <summary>
    /// OnPurchaseRoomでチェックに引っかかったら個別の不足通知を表示
    /// </summary>
    /// <param name="in_consumu_id"></param>
    private void ShortPurchaseError(int in_consumu_id)
    {
        ShortPurchaseErrorModal SPModal = PrefabBehaviour.Load<ShortPurchaseErrorModal>("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal", context.modalParent);
        // Passes the currency id and OnPushBuy as the buy action; no close action is given.
        SPModal.SetActive(in_consumu_id, OnPushBuy, null);
    }

    /// <summary>
    /// 石を購入するボタンを押したら呼ばれる
    /// </summary>
    public void OnPushBuy()
    {
        // The stone shop modal is created under modalParent, and FinishBuyStone runs when it
        // finishes.
        GameObject obj = InstantiateObjects("Prefabs/C_CommonItems/modal/", "31_MagicStone", context.modalParent.gameObject);
        obj.GetComponent<StoneModal>().SetActive(FinishBuyStone);
    }

    /// <summary>
    /// 石を購入して戻ってきた時の処理
    /// </summary>
    private void FinishBuyStone()
    {
        // After a stone purchase this modal hides; the purchase is not retried automatically.
        HideModal();
    }

    /// <summary>
    /// OnOk
    /// </summary>
    public void OnOk()
    {
        // Only the success callback is passed; the two remaining arguments are null.
        context.roomConnect.ExtendRoom(ExtendRoomSuccessedCallBack, null, null);

    }

    public void ExtendRoomSuccessedCallBack(AppData appdata, int status)
    {
        // Without a getExtendRoomData handler on the context, success ends here and no animation
        // plays.
        if (context.getExtendRoomData != null)
        {
            // The animation is started only once the context has the extended room data.
            context.getExtendRoomData(roomExtensionAnimationStart);
        }
    }

    public void roomExtensionAnimationStart()
    {
        RoomExtensionAnimator animator = PrefabBehaviour.Load<RoomExtensionAnimator>("Prefabs/Room/Animation/RoomExtensionAnimator", this.context.modalParent);
        // The animator closes through OnClose and receives the parent shop modal.
        animator.GetComponent<RoomExtensionAnimator>().SetActive(OnClose, context, this.roomShopItemModal);
        // Hides the objects behind the animator before it plays.
        animator.HideBackObjects();
    }

    /// <summary>
    /// ボタン　解放条件
    /// </summary>
    public void OnPurchaseCondition()
    {
        // Adds a new condition component to this object on each press, fed with the after data's
        // cap_list.
        RoomPurchaseConditionModal prc = this.gameObject.AddComponent<RoomPurchaseConditionModal>();
        prc.SetActive(after.cap_list, this.gameObject, context, null);
    }

    public override void setImageData(Texture2D img)
    {
        // MakePixelPerfect resizes the widget to the new texture's pixel size.
        this.imgItem.mainTexture = img;
        this.imgItem.MakePixelPerfect();
    }
}
