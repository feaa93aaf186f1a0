/*
 * Purchase result modal for items sent to storage. SetActive picks the layout from the item's size
 * and stores the item and display option. SetData fills the title and the owned count. The select
 * button runs callbackSelectItem and hides through the base method, skipping the override, so
 * callbackCancel fires only on the close path.
 */
using System;
using UnityEngine;

/// <summary>
/// 購入完了ダイアログでの表示、ボタンの処理
/// </summary>
public class RoomShopResultStorageModalDisplayOption : RoomModalDisplayOptionBase
{
    /// <summary>
    /// Called without a null check by the select button, so the caller must set it before that
    /// button is used.
    /// </summary>
    public System.Action callbackSelectItem = null;
}

public class RoomShopResultStorageModal : ChangeSizeModal
{
    #region SerializeField

    [SerializeField]
    private UILabel txtPossessionValue;

    #endregion

    /// <summary>
    /// Both button handlers dereference this option, so SetActive must receive a non-null option.
    /// </summary>
    RoomShopResultStorageModalDisplayOption purchaseModalDisplayOption = null;
    RoomShopItemData shopItemData;

    public void SetActive(RoomContext in_context, RoomShopItemData in_shopItemData, RoomShopResultStorageModalDisplayOption in_roomShopResultStorageModalDisplayOption)
    {
        // The size check on width, height and depth selects the layout passed to the base setup.
        bool isLargeItem = in_context.IsLargeModal(in_shopItemData.mstItem.width, in_shopItemData.mstItem.height, in_shopItemData.mstItem.depth);
        base.SetActive(isLargeItem, in_shopItemData.mstItem);

        this.shopItemData = in_shopItemData;
        this.purchaseModalDisplayOption = in_roomShopResultStorageModalDisplayOption;
    }

    private void SetData()
    {
        // Title text is the master item name.
        SetTitle(this.shopItemData.mstItem.name);

        // For example, a count of 3 becomes "003", shown as "003 / " and the limit.
        string possessionValue = this.shopItemData.user_count.ToString("D3");
        string possessionLimit = this.shopItemData.GetMaxCountStr();

        this.txtPossessionValue.text = possessionValue + " / " + possessionLimit;
    }

    private void OnSelectItemBtn()
    {
        // Runs the caller's select action before hiding.
        this.purchaseModalDisplayOption.callbackSelectItem();

        // The direct base call bypasses the override, so callbackCancel does not run here.
        base.HideModal();
    }

    public override void HideModal()
    {
        // Hides first, then runs the optional cancel callback.
        base.HideModal();
        if (this.purchaseModalDisplayOption.callbackCancel != null)
        {
            this.purchaseModalDisplayOption.callbackCancel();
        }

    }
}
