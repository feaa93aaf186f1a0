/*
 * Purchase result modal. It picks the layout from the item's size, shows the item name as the
 * title and the owned count against the limit, and picks a message by the storage flag. Closing
 * reports true to the caller's callback and hides.
 */
using System;
using UnityEngine;
public class RoomShopResultModal : ChangeSizeModal
{
    #region SerializeField

    [SerializeField]
    private UILabel txtPossessionValue;
    [SerializeField]
    private UILabel txtMessage;
    #endregion

    private bool isStorage;
    RoomShopItemData shopItemData;
    /// <summary>
    /// Called with true on close; may be null.
    /// </summary>
    System.Action<bool> callbackCloas;




    /// <summary>
    /// 購入完了を受けて
    /// 　「おしまいにする」のみ
    /// </summary>
    public void SetActive(RoomContext in_context, RoomShopItemData in_shopItemData, bool in_IsStorage, Action<bool> in_callbackCloas)
    {
        // The size check on width, height and depth selects the layout passed to the base setup.
        bool isLargeItem = in_context.IsLargeModal(in_shopItemData.mstItem.width, in_shopItemData.mstItem.height, in_shopItemData.mstItem.depth);
        base.SetActive(isLargeItem, in_shopItemData.mstItem);

        this.shopItemData = in_shopItemData;
        this.isStorage = in_IsStorage;
        this.callbackCloas = in_callbackCloas;
        // SetData reads the fields set just above, so it must come after them.
        SetData();

        // Android端末の戻るボタンを押した時の処理を決定する
        androidCallback = OnCloas;
    }

    private void SetData()
    {
        SetTitle(this.shopItemData.mstItem.name);

        // For example, a user_count of 12 is shown as "012".
        string possessionValue = this.shopItemData.user_count.ToString("D3");
        string possessionLimit = this.shopItemData.GetMaxCountStr();

        this.txtPossessionValue.text = possessionValue + " / " + possessionLimit;

        // Storage purchases get the message pointing to the storage screen, with its note in red
        // markup; otherwise the placed message is shown.
        if (this.isStorage)
        {
            this.txtMessage.text = "購入して倉庫に収納しました\n\n[FF0000]※購入したアイテムは「倉庫」よりご確認ください。";
        }
        else
        {
            this.txtMessage.text = "購入して設置しました。";
        }
    }


    /// <summary>
    /// OnCloasButtonと同じ
    /// </summary>
    public void OnCloas()
    {
        //呼び出し元に受け渡す
        if (this.callbackCloas != null)
        {
            // Always reports true, then hides whether or not a callback was set.
            this.callbackCloas(true);
        }

        onModal_Hide();
    }
}
