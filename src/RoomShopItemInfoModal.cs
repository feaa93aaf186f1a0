/*
 * Extends the item info modal with shop purchase details for one RoomShopItemData. SetActive picks
 * the large or small layout from the item's dimensions, stores the context, the item and three
 * action callbacks, and then calls SetData. SetData fills the title, the limited markers, the
 * purchase-condition and purchasability panels, the possession count and the price. Each purchase
 * button either hands the item to its stored callback or reports why the purchase check failed,
 * and then closes the modal. The condition button attaches a RoomPurchaseConditionModal to this
 * object with the item's cap list.
 */
using System;
using UnityEngine;

public class RoomShopItemInfoModal : RoomItemInfoModal
{
    [Header("--その他---------------")]
    [SerializeField]
    private UILabel txtPossessionValue;
    [SerializeField]
    /*ノーマルアイテムのUI群*/
    private GameObject normalItem;
    [SerializeField]
    /*規格拡張アイテムのUI群*/
    private GameObject extendItem;

    [SerializeField]
    /*購入条件が達成されているアイテム*/
    private GameObject purchaseConditionYes;
    [SerializeField]
    /*購入条件が未達成のアイテム*/
    private GameObject purchaseConditionNo;
    [SerializeField]
    /*購入可能状態のアイテム*/
    private GameObject purchaseYes;
    [SerializeField]
    /*購入不可能なアイテム*/
    private GameObject purchaseNo;

    [SerializeField]
    /*購入できない理由*/
    private UILabel txtLimit;

    
    private RoomShopItemData shopItemData;
    /// <summary>
    /// Callbacks for the three purchase actions. Any of them may be null, and the handlers check
    /// for that before calling.
    /// </summary>
    private Action<RoomShopItemData> callBackPutAndPurchase;
    private Action<RoomShopItemData> callBackPurhcaseAndStorage;
    private Action<RoomShopItemData> callBackPurchaseRoom;

    public void SetActive(RoomContext in_context, RoomShopItemData in_shopItemData, Action<RoomShopItemData> in_callbackPutAndPurchase, Action<RoomShopItemData> in_callbackPurchaseAndStorage, Action<RoomShopItemData> in_callBackPurchaseRoom)
    {
        bool large = in_context.IsLargeModal(in_shopItemData.mstItem.width, in_shopItemData.mstItem.height, in_shopItemData.mstItem.depth);
        base.SetActive(large, in_shopItemData.mstItem);
        context = in_context;
        shopItemData = in_shopItemData;
        callBackPutAndPurchase = in_callbackPutAndPurchase;
        callBackPurhcaseAndStorage = in_callbackPurchaseAndStorage;
        callBackPurchaseRoom = in_callBackPurchaseRoom;
        SetData();
        // The tutorial disables the buttons listed in the inherited tutorialDisableBtns once the
        // modal is filled.
        context.tutorial.DisableButton(tutorialDisableBtns);
    }

    protected override void SetData()
    {
        // base.SetData runs first; the title below reads the inherited itemData.
        base.SetData();
        bool isActiveManipu = true;

        SetTitle(itemData.name);
        SetLimit(shopItemData.mstItem.is_rare);
        SetLimitTime(shopItemData.mstItem.is_rare);
        bool isCap = shopItemData.isPurchaseCap;//購入条件に引っかかるか
        //購入条件がついている場合
        purchaseConditionYes.SetActive(isCap);
        purchaseConditionNo.SetActive(!isCap);
        // When a condition is attached, purchasability follows isAchieved; when none is attached,
        // the item is purchasable.
        if (isCap == true)
        {
            //購入条件を満たしている場合
            if (shopItemData.isAchieved)
            {
                purchaseYes.SetActive(true);
                purchaseNo.SetActive(false);
            }
            else //満たさない場合
            {
                purchaseYes.SetActive(false);
                purchaseNo.SetActive(true);
                txtLimit.text = "購入条件を満たしていません。";
            }
        }
        else //購入条件が付いていない場合
        {
            purchaseYes.SetActive(true);
            purchaseNo.SetActive(false);
        }
        //所持数オーバーで購入不可能の場合。
        if (shopItemData.isPurchaseMax)
        {
            // The possession cap is checked last and overrides the result above: even with a met
            // condition, the modal ends with purchaseNo shown, the cap message, and isActiveManipu
            // false so the count turns red.
            purchaseYes.SetActive(false);
            purchaseNo.SetActive(true);
            txtLimit.text = "アイテム所持上限に達しています。";
            isActiveManipu = false;
        }



        SetPossession(isActiveManipu);
        // On sale the label shows sale_price, otherwise price; both use the same label text and
        // currency.
        if (shopItemData.is_sale)
        {
            SetPriceData("購入価格", shopItemData.consume_category_id, shopItemData.consume_item_id, shopItemData.sale_price);
        }
        else
        {
            SetPriceData("購入価格", shopItemData.consume_category_id, shopItemData.consume_item_id, shopItemData.price);
        }
    }

    public void SetLimitTime(bool in_flag)
    {
        if (in_flag)
        {
            // Only rare items get a deadline. end_date goes as a string through the inherited
            // GetLimit and fills both the large and the small date label, so whichever layout is
            // shown has it.
            string limit = GetLimit(shopItemData.end_date.ToString());
            labelLargeLimitDate.text = limit;
            labelSmallDate.text = limit;
        }
    }

    private void SetPossession(bool in_enable)
    {
        // D3 pads the owned count to three digits, so 7 becomes 007 and the label reads 007 /
        // followed by the maximum from GetMaxCountStr.
        string value = shopItemData.user_count.ToString("D3");
        string count = shopItemData.GetMaxCountStr();

        txtPossessionValue.text = value + " / " + count;
        if (in_enable)
        {
            txtPossessionValue.color = Color.white;
        }
        else
        {
            // Red marks that the possession cap has been reached.
            txtPossessionValue.color = Color.red;
        }
    }

    /// <summary>
    /// 部屋に置いてすぐに使う
    /// </summary>
    public void OnPurchaseRoom()
    {
        // This action calls its callback without a purchase check and then closes the modal.
        if (callBackPurchaseRoom != null)
        {
            callBackPurchaseRoom(shopItemData);
        }

        OnClose();
    }

    /// <summary>
    /// 部屋に置いて購入する
    /// </summary>
    public void OnPutAndPurchase()
    {
        // isPurchaseCheck is called with false here and with true in OnPurchaseAndStorage. PERMIT
        // runs the callback, and the other listed statuses show the matching error through
        // context.selecter. A status not handled by these cases only closes the modal, and the
        // modal closes in every case.
        switch (context.selecter.isPurchaseCheck(shopItemData, false))
        {
            case RoomDefine.PURCHASE_STATUS.PERMIT:
                if (callBackPutAndPurchase != null)
                {
                    callBackPutAndPurchase(shopItemData);
                }
                break;
            case RoomDefine.PURCHASE_STATUS.NO_COIN:
                context.selecter.ShortPurchaseError((int)UserData.CONSUME.COIN);
                break;
            case RoomDefine.PURCHASE_STATUS.NO_STONE:
                context.selecter.ShortPurchaseError((int)UserData.CONSUME.STONE);
                break;
            case RoomDefine.PURCHASE_STATUS.NO_STORAGE:
                context.selecter.FullStorage();
                break;
        }
        OnClose();
    }

    /// <summary>
    /// 購入して、倉庫に入れる
    /// </summary>
    public void OnPurchaseAndStorage()
    {
        // Same flow as OnPutAndPurchase, but with the check flag true and the storage callback.
        switch (context.selecter.isPurchaseCheck(shopItemData, true))
        {
            case RoomDefine.PURCHASE_STATUS.PERMIT:
                if (callBackPurhcaseAndStorage != null)
                {
                    callBackPurhcaseAndStorage(shopItemData);
                }
                break;
            case RoomDefine.PURCHASE_STATUS.NO_COIN:
                context.selecter.ShortPurchaseError((int)UserData.CONSUME.COIN);
                break;
            case RoomDefine.PURCHASE_STATUS.NO_STONE:
                context.selecter.ShortPurchaseError((int)UserData.CONSUME.STONE);
                break;
            case RoomDefine.PURCHASE_STATUS.NO_STORAGE:
                context.selecter.FullStorage();
                break;
        }

        OnClose();
    }
    /// <summary>
    /// 購入条件モーダルを開く
    /// </summary>
    public void OnPurchaseCondition()
    {
        // Each call adds a new RoomPurchaseConditionModal component to this modal's own object and
        // gives it the cap list, this object, the context and the item.
        RoomPurchaseConditionModal condition =  base.gameObject.AddComponent<RoomPurchaseConditionModal>();
        condition.SetActive(shopItemData.cap_list, base.gameObject, context, itemData);
    }
}
