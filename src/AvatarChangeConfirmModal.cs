/*
 * Confirms a paid avatar change. It totals the prices of the chosen shop items for each currency,
 * shows the two totals, and on confirmation compares them with the player's balances in UserData.
 * When both balances are enough, the ChangeAvatar callback receives the medal total and then the
 * soundoll total, and the modal hides. Otherwise an error modal for the short currency opens, and
 * its buy action leads to the stone purchase modal. Init must run first, since it stores the
 * context, items and callbacks that every later step reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AvatarChangeConfirmModal : ModalController
{
    [SerializeField] UILabel needSoundollCountLabel;
    [SerializeField] UILabel needMelodisianCountLabel;
    [SerializeField] UILabel consumeItemShortageLabel;

	AvatarEditContext context;

    List<AvatarEditItemShopDataBase> avatarEditShopItemDataList;

    /// <summary>
    /// Receives (medal total, soundoll total) once the purchase check has passed.
    /// </summary>
    Action<int, int> ChangeAvatar;
	Action OnHideModal;

    int needMelodisianPrice;
    int needSoundollPrice;

	public void Init(AvatarEditContext context,
					List<AvatarEditItemShopDataBase> avatarEditShopItemDataList,
					Action<int, int> ChangeAvatar,
		            Action OnHideModal
                 )
    {
		this.context = context;
        this.avatarEditShopItemDataList = avatarEditShopItemDataList;
        this.ChangeAvatar = ChangeAvatar;
		this.OnHideModal = OnHideModal;
        // Totals are computed and written to the labels before the modal is told to appear.
        SetObjectValues();

        // Routes the base class's androidCallback to OnTapNo, the same handler as the No button.
        androidCallback = OnTapNo;
        this.onModal_Appear(false);
    }

    private void SetObjectValues()
    {
        foreach (AvatarEditItemShopDataBase avatarEditShopData in this.avatarEditShopItemDataList)
        {

            // Items are split by consume_category_id, and items in any other category add to
            // neither total. The sale price replaces the list price when is_sale is set, e.g. a
            // medal item priced 300 with sale_price 200 on sale adds 200.
            switch (avatarEditShopData.consume_category_id)
            {
                case ((int)ItemConsumptionCategory.PROPERTY.STONE_MEDAL):
                    if (avatarEditShopData.is_sale == true)
                    {
                        this.needMelodisianPrice += avatarEditShopData.sale_price;
                    }
                    else
                    {
                        this.needMelodisianPrice += avatarEditShopData.price;
                    }
                    break;

                case ((int)ItemConsumptionCategory.PROPERTY.COIN_SOUNDOLL):
                    if (avatarEditShopData.is_sale == true)
                    {
                        this.needSoundollPrice += avatarEditShopData.sale_price;
                    }
                    else
                    {
                        this.needSoundollPrice += avatarEditShopData.price;
                    }
                    break;
            }
        }

        this.needSoundollCountLabel.text = needSoundollPrice.ToString();
        this.needMelodisianCountLabel.text = needMelodisianPrice.ToString();

        SetConsumeItemShortageAlert();

    }

    private void SetConsumeItemShortageAlert()
    {
    }

    /// <summary>
    /// Compares the required amounts with UserData.medal and UserData.soundoll. Medals are checked
    /// first, so when both are short the result is NO_STONE. A balance equal to the amount counts
    /// as enough.
    /// </summary>
    AvatarEditDefine.PURCHASE_STATUS isPurchaseCheck(int in_medal, int in_soundoll)
    {
        AvatarEditDefine.PURCHASE_STATUS purchase_status = AvatarEditDefine.PURCHASE_STATUS.NONE;

        int in_soundoll2 = UserData.soundoll;
        int in_medal2 = UserData.medal;

        if (in_medal2 < in_medal)
        {
            purchase_status = AvatarEditDefine.PURCHASE_STATUS.NO_STONE;
            return purchase_status;
        }

        if (in_soundoll2 < in_soundoll)
        {
            purchase_status = AvatarEditDefine.PURCHASE_STATUS.NO_COIN;
            return purchase_status;
        }

        purchase_status = AvatarEditDefine.PURCHASE_STATUS.PERMIT;
        return purchase_status;
    }


    public void OnTapYes()
    {
        // Only PERMIT reaches the default branch, since the check returns no other status besides
        // the two shortages.
        switch (this.isPurchaseCheck(this.needMelodisianPrice, this.needSoundollPrice))
        {
            case AvatarEditDefine.PURCHASE_STATUS.NO_COIN:
                ShortPurchaseError((int)ItemConsumptionCategory.PROPERTY.COIN_SOUNDOLL);
                return;
            case AvatarEditDefine.PURCHASE_STATUS.NO_STONE:
                ShortPurchaseError((int)ItemConsumptionCategory.PROPERTY.STONE_MEDAL);
                return;
            default:
                this.ChangeAvatar(this.needMelodisianPrice, this.needSoundollPrice);
				base.onModal_Hide();
                return;
        }
    }


    /// <summary>
    /// 購入エラーモーダルを生成、表示
    /// </summary>
    /// <param name="in_consumu_id"></param>
    private void ShortPurchaseError(int in_consumu_id)
    {
        // Loads the error prefab under the context's modalParent and gives it the short currency
        // id and OnPushBuy as its buy action.
        ShortPurchaseErrorModal shortPurchaseErrorModal = PrefabBehaviour.Load<ShortPurchaseErrorModal>("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal", this.context.modalParent);
        shortPurchaseErrorModal.SetActive(in_consumu_id, OnPushBuy, null);
    }


    public void OnPushBuy()
    {
        //ストーン購入
        GameObject buyStoneObj = InstantiateObjects("Prefabs/C_CommonItems/modal/", "31_MagicStone", this.context.modalParent.gameObject);

        StoneModal buyStoneModal = buyStoneObj.GetComponent<StoneModal>();

        buyStoneModal.SetActive(FinishBuyStone);
    }

    private void FinishBuyStone()
    {
        onModal_Hide();
    }

    /// <summary>
    /// 「いいえ」押下時の処理
    /// </summary>
    public void OnTapNo()
    {
        base.onModal_Hide();
    }
}
