/*
 * Picks how many copies of one item to sell. Init stores the owned count and starts the quantity
 * at 1. The plus and minus buttons keep it between 1 and the owned count while the price label
 * tracks the total. The sell button hands the item and quantity to the callback and then hides.
 */
using UnityEngine;
using System;

public class AvatarClosetItemSellModal : AvatarModalBase {
    [SerializeField] UILabel sellCountLabel;

    int haveItemCount;
    int sellItemCount;
    MstAvatarItemData avatarItemData;
    Action<MstAvatarItemData, int> SellItem;

    public void Init(AvatarEditContext context, MstAvatarItemData avatarItemData, int haveItemCount, Action<MstAvatarItemData, int> SellItem) {
        this.context = context;
        this.avatarItemData = avatarItemData;
        this.haveItemCount = haveItemCount;
        this.sellItemCount = 1;
        this.SellItem = SellItem;
        base.SetActive();

        if (itemImage != null) {
            getImageData("Images/Avatar/", avatarItemData.avatar_item_id.ToString()+".png");
        }
        
        SetObjectValues();
    }

    void SetObjectValues() {
        UpdateSellCountLabelText();
        itemNameLabel.text = avatarItemData.name;
        
        if (haveItemCountLabel != null) {
            haveItemCountLabel.text = haveItemCount.ToString()+"個";
        }
    }

    void UpdateSellCountLabelText() {
        sellCountLabel.text = sellItemCount.ToString();
        if (sellItemCount == 0) {
            itemSellPriceLabel.text = "0";
        } else {
            // The price is sale_price times the quantity; for example, 50 and 3 give 150.
            itemSellPriceLabel.text = (avatarItemData.sale_price * sellItemCount).ToString();
        }
    }

    public void OnTapPlusSellCountBtn() {
        ++sellItemCount;
        // Clamped to the owned count: with 3 owned, a tap at 3 stays at 3. With 0 owned, the first
        // tap sets the quantity to 0, which the price branch shows as 0.
        if(sellItemCount >= haveItemCount) {
            sellItemCount = haveItemCount;
        }
        UpdateSellCountLabelText();
    }

    public void OnTapMinusSellCountBtn() {
        --sellItemCount;
        // Never drops below 1.
        if(sellItemCount <= 1) {
            sellItemCount = 1;
        }
        UpdateSellCountLabelText();
    }

    public void OnTapSellItemBtn() {
        SellItem(avatarItemData, sellItemCount);
        base.onModal_Hide();
    }

    public void OnCloseModal() {
        base.onModal_Hide();
    }

    public override void setImageData(Texture2D img) {
        this.itemImage.mainTexture = img;
        this.itemImage.MakePixelPerfect();
    }
}
