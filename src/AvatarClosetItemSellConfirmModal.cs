/*
 * Confirms a sale. Init shows the alert message for limited items and the normal message
 * otherwise; OK runs the stored sale action before hiding, and Cancel only hides.
 */
using UnityEngine;
using System;

public class AvatarClosetItemSellConfirmModal : ModalController {
    [SerializeField] GameObject normalMessage;
    [SerializeField] GameObject alertMessage;

    private AvatarEditContext context;
    Action sellItem;

    public void Init(AvatarEditContext context, Action sellItem, bool isLimitItem) {
        normalMessage.SetActive(!isLimitItem);
        alertMessage.SetActive( isLimitItem);
        this.context = context;
        this.sellItem = sellItem;
    }

    public void OnTapCancelButton() {
        base.HideModal();
    }

    public void OnTapOkButton(){
        sellItem();
        base.HideModal();
    }
}
