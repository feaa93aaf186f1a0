/*
 * Purchase-complete dialog. SetActive only stores the item and the display option, which both
 * buttons read. The select button runs callbackSelectItem and hides through the base method, which
 * skips the override below, so callbackCancel fires only on the close path.
 */
using UnityEngine;

/// <summary>
/// 購入完了確認ダイアログでのボタンの処理
/// </summary>
public class RoomShopResultConfirmModalDisplayOption : RoomModalDisplayOptionBase
{
    /// <summary>
    /// Set by the caller; the select button calls it without a null check, so it must be assigned
    /// before that button is used.
    /// </summary>
    public System.Action callbackSelectItem = null;
}

/// <summary>
/// 購入完了確認ダイアログ
/// </summary>
public class RoomShopResultConfirmModal : ModalController
{
    /// <summary>
    /// Both button handlers dereference this option, so SetActive must run first with a non-null
    /// option.
    /// </summary>
    private RoomShopResultConfirmModalDisplayOption purchaseModalDisplayOption = null;


    //----------------------------------------------------------
    #region SerializeField

    [SerializeField]
    private UILabel txtItemName;
    [SerializeField]
    private UILabel txtPossessionValue;
    #endregion
    //----------------------------------------------------------
    RoomShopItemData shopItemData;

    /// <summary>
    /// SetActiveと同じ
    /// </summary>
    /// <param name="in_shopItemData">In_shop item data.</param>
    /// <param name="in_roomShopItemPurchaseSuccessModalDisplayOption">In_room shop item purchase success modal display option.</param>
    public void SetActive(RoomShopItemData in_shopItemData, RoomShopResultConfirmModalDisplayOption in_roomShopItemPurchaseSuccessModalDisplayOption)
    {
        // Stores values only; no label is filled here.
        this.shopItemData = in_shopItemData;
        this.purchaseModalDisplayOption = in_roomShopItemPurchaseSuccessModalDisplayOption;
    }

    /// <summary>
    /// マスターデータ設定
    /// </summary>
    private void SetData()
    {
        // Fills the item name from the master data.
        this.txtItemName.text = shopItemData.mstItem.name;
    }

    /// <summary>
    /// アイテムを設置して閉じるボタンを押したときの処理
    /// </summary>
    private void OnSelectItemBtn()
    {
        // Runs the caller's select action before hiding.
        this.purchaseModalDisplayOption.callbackSelectItem();

        // Calling base.HideModal directly skips this class's override, so callbackCancel is not
        // run on this path.
        base.HideModal();
    }


    /// <summary>
    /// 閉じるボタンを押したときの処理
    /// </summary>
    public override void HideModal()
    {
        // The modal is hidden first; the optional cancel callback then runs.
        base.HideModal();
        if (this.purchaseModalDisplayOption.callbackCancel != null)
        {
            this.purchaseModalDisplayOption.callbackCancel();
        }

    }
}
