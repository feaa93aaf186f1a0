/*
 * Shows an item's details. Init stores the item, the owned count and two callbacks, renames the
 * GameObject to the item id, and fills the image, name, description, owned count and sale price.
 * The sell and try-on buttons each pass the item to their callback and then hide the dialog.
 */
using System;
using UnityEngine;

public class ClosetAvatarItemInformationModal : AvatarModalBase {
    int avatarItemHaveCount;
    Action<MstAvatarItemData> ShowSellModal;
    Action<MstAvatarItemData> TryDress;
    MstAvatarItemData avatarItemData;

    public void Init(AvatarEditContext context, MstAvatarItemData avatarItemData, int avatarItemHaveCount, Action<MstAvatarItemData> ShowSellModal, Action<MstAvatarItemData> TryDress){
        this.avatarItemData = avatarItemData;
        this.avatarItemHaveCount = avatarItemHaveCount;
        this.ShowSellModal = ShowSellModal;
        this.TryDress = TryDress;
        gameObject.name = avatarItemData.avatar_item_id.ToString();
        base.SetActive();
        SetObjectValues();
    }

    void SetObjectValues() {
        if (itemImage != null) {
            // The image is requested only when an itemImage is assigned, from Images/Avatar/ using
            // the id plus .png.
            getImageData("Images/Avatar/", avatarItemData.avatar_item_id.ToString()+".png");
        }

        this.itemNameLabel.text   = avatarItemData.name;
        this.itemDetailLabel.text = string.Format("{0}", avatarItemData.description);

        if (haveItemCountLabel != null) {
            haveItemCountLabel.text = avatarItemHaveCount.ToString() + "個";
        }

        itemSellPriceLabel.text = avatarItemData.sale_price.ToString();
    }

    public void ShowSellItemModal() {
        ShowSellModal(avatarItemData);
        base.onModal_Hide();
    }

    public void ChangeDress() {
        TryDress(avatarItemData);
        base.onModal_Hide();
    }
}
