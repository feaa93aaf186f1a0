/*
 * Yes/no dialog for selling a rare stored item. It keeps a sell callback and a close callback; Yes
 * runs the first and No the second. Both callbacks are optional, and the dialog hides either way.
 */
using System;
using UnityEngine;

/// <summary>
/// 倉庫　レア家具売却確認
/// </summary>
public class RoomStorageConfirmSaleRareModal : ModalController
{
    /// <summary>
    /// Either callback may be null; the buttons then only hide the dialog.
    /// </summary>
    private Action callBackSell;
    private Action callBackCloas;

    /// <summary>
    /// Sets the active.
    /// </summary>
    public override void SetActive()
    {
        base.SetActive();
    }

    /// <summary>
    /// 親から呼ぶ場合はこちら
    /// </summary>
    public void SetActive(MstRoomItemData in_itemData, int in_sellCount, Action in_callBackSell, Action in_callBackCloas)
    {
        // Only the two callbacks are kept by this overload.
        base.SetActive();

        this.callBackSell = in_callBackSell;
        this.callBackCloas = in_callBackCloas;
    }

    #region Button
    /// <summary>
    /// イエスの売却ボタンを押下
    /// </summary>
    public void OnSell()
    {
        // Runs the sell action before hiding.
        if (callBackSell != null)
        {
            callBackSell();
        }
        onModal_Hide();
    }

    /// <summary>
    /// ノーの売却キャンセルボタンを押下
    /// </summary>
    public void OnCloas()
    {
        // Runs the cancel action before hiding.
        if (callBackCloas != null)
        {
            callBackCloas();
        }

        onModal_Hide();
    }
    #endregion
}
