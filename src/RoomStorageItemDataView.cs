/*
 * One row in the storage list. Init stores the context, the item and the info callback, then
 * SetData loads the image, scales the icon by item size, and shows the name and sale price in the
 * normal price layout, with the sale and new markers hidden. The info button passes the stored
 * item back through the callback.
 */
using System;
using UnityEngine;

public class RoomStorageItemDataView : PrefabBehaviour
{
    #region SerializeField

    public UILabel txtItemName;
    public UILabel txtItemInfo;
    public UILabel txtNormalMoneyNum;
    public UILabel txtSaleBeforeMoneyNum;
    public UILabel txtSaleAfterMoneyNum;

    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject sale;
    [SerializeField]
    private GameObject iconSale;
    [SerializeField]
    private GameObject iconNew;

    [SerializeField]
    private GameObject objImgItem;

    #endregion

    #region Image
    [SerializeField]
    private ImageLoadComponent imgComponent;
    #endregion

    #region Data
    private RoomContext context;
    private UserRoomItemData itemData;
    private Action<UserRoomItemData> callbackItemInfo = null;
    #endregion


    /// <summary>
    /// 買えるアイテムのデータをセットするメソッド
    /// </summary>
    /// <param name="itemData">アイテムのデータを受け取る</param>
    public void Init(RoomContext in_context, UserRoomItemData itemData, System.Action<UserRoomItemData> callbackItemInfo)
    {
        this.context = in_context;
        this.itemData = itemData;
        // SetData reads this.itemData and context, so both are assigned before it runs; the
        // callback is stored afterwards.
        SetData(itemData.mstItem);

        this.callbackItemInfo = callbackItemInfo;
    }

    /// <summary>
    /// ボタン以外のデータをセットする
    /// </summary>
    /// <param name="itemData">Item data.</param>
    private void SetData(MstRoomItemData itemData)
    {
        // The image is loaded by room_item_id.
        imgComponent.SetActive("Images/Room/", itemData.room_item_id + ".png", true, null);

        // Large items get a 0.35 icon scale and others 0.5, so big furniture fits the same row.
        if (context.IsLargeModal(this.itemData.mstItem.width, this.itemData.mstItem.height, this.itemData.mstItem.depth))
        {
            this.objImgItem.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
        }
        else
        {
            this.objImgItem.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        // The loading text is updated only while a connection modal exists.
        if (common_Controller.connectModal != null)
        {
            common_Controller.connectModal.GetComponent<message_Controller_Modal_Loading>().setText("素材をダウンロード中・・・");
        }

        // Messageにアイテム名を入れる
        txtItemName.text = itemData.name;

        // 常にActiveにする
        {
            // Storage rows always use the normal price layout; the master sale price is the amount
            // shown.
            normal.SetActive(true);
            sale.SetActive(false);
            iconSale.SetActive(false);

            // Priceの数値を入れる
            txtNormalMoneyNum.text = itemData.sale_price.ToString();

            iconNew.SetActive(false);
        }

        // アイテム名を入れる
        txtItemName.text = itemData.name;
    }

    /// <summary>
    /// アイテム詳細ボタンを押したときの処理
    /// </summary>
    private void OnInfoBtn()
    {
        // Called without a null check, so Init must have set the callback before the button is
        // pressed.
        this.callbackItemInfo(itemData);
    }
}
