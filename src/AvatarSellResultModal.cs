/*
 * Shows a sale result. SetActive stores the shop item, the currency amount before the sale and the
 * quantity, then fills the labels. The added-amount label shows addSoundollCount, the item's sale
 * price times the quantity, in parentheses.
 */
using UnityEngine;

public class AvatarSellResultModal : common_Controller {
    [SerializeField] UILabel soldItemLabel;
    [SerializeField] UILabel beforeSoundollCountLabel;
    [SerializeField] UILabel addSoundollCountLabel;

    AvatarEditContext context;
    AvatarEditItemShopData avatarEditShopItemData;
    int beforeSoundollCount;
    int addSoundollCount;
    int sellCount;

    public void SetActive(AvatarEditContext context, AvatarEditItemShopData avatarEditShopItemData, int beforeSoundollCount, int sellCount) {
        this.context = context;
        this.avatarEditShopItemData = avatarEditShopItemData;
        this.beforeSoundollCount = beforeSoundollCount;
        this.sellCount = sellCount;
        this.addSoundollCount = avatarEditShopItemData.mstItem.sale_price * sellCount;
        SetObjectValues();
    }

    void SetObjectValues() {
        string name = avatarEditShopItemData.mstItem.name;
        // Joins the name and quantity with x; for example, an item named Hat sold twice reads
        // Hatx2個.
        string sold_item = string.Format("{0}x{1}個", name, sellCount);
        soldItemLabel.text = sold_item;
        beforeSoundollCountLabel.text = beforeSoundollCount.ToString();
        addSoundollCountLabel.text = string.Format("({0})", addSoundollCount);
    }

    public void OnTapClose() {
        base.onModal_Hide();
    }
}
