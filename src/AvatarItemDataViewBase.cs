/*
 * Base for avatar item list cells. It holds the shared price, label, icon and marker fields that
 * subclasses fill, along with the callbacks they store. SetData shows an item's name and image,
 * and SetSexTag shows its gender mark.
 */
using System;
using UnityEngine;

public class AvatarItemDataViewBase : PrefabBehaviour
{

    [Header("--金額関係---------------")]
    [SerializeField] protected UISprite priceBgTexture;
    [SerializeField] protected UILabel priceLabelName;
    [SerializeField] protected UISprite consumeItemIcon;
    [SerializeField] protected UILabel txtNormalMoneyNum;
    [SerializeField] protected UILabel txtSaleBeforeMoneyNum;
    [SerializeField] protected UILabel txtSaleAfterMoneyNum;

    [Header("--その他---------------")]
    [SerializeField] protected UILabel txtItemName;
    [SerializeField] protected UITexture imgItem;
    [SerializeField] protected UILabel txtItemInfo;
    [SerializeField] public GameObject selectedImg;
    [SerializeField] public GameObject quipdImg;

    [SerializeField] protected GameObject normal;
    [SerializeField] protected GameObject sale;
    [SerializeField] protected GameObject iconSale;
    [SerializeField] protected GameObject iconNew;
    [SerializeField] protected GameObject iconLimit;
    [SerializeField] protected GameObject objSoundollTitle;
    [SerializeField] protected GameObject objMelTitle;
    [SerializeField] ImageLoadComponent imgComponent;

    [SerializeField] protected UISprite imgSetTag;


	protected AvatarEditContext context;
    
	/// <summary>
	/// Callbacks assigned by subclasses; the closet view sets the two closet ones in its Init.
	/// </summary>
	protected Action<AvatarEditItemShopDataBase> callbackItemInfo_shop;
    protected Action<UserAvatarItemData> ShowClosetItemInfoModal;
    protected Action<UserAvatarItemData> UndressClosetItem;

	public AvatarEditItemShopDataBase avatarEditItemData { get; protected set; }

	/// <summary>
	/// フォト名と名前を設定
	/// </summary>
	/// <param name="in_id"></param>
	/// <param name="in_name"></param>
	protected virtual void SetData(int in_id, string in_name)
	{
		this.txtItemName.text = in_name;

		// The image is loaded from "Images/Avatar/" by item id, e.g. id 1203 requests "1203.png".
		imgComponent.SetActive("Images/Avatar/", in_id.ToString() + ".png", true, null);
	}


	/// <summary>
	/// 性別のセット処理
	/// </summary>
	/// <param name="in_gender"></param>
    protected void SetSexTag(AvatarEditDefine.GENDER_TYPE in_gender)
    {
        // Views without a tag sprite skip the gender mark entirely.
        if (imgSetTag != null)
        {
            if (in_gender == AvatarEditDefine.GENDER_TYPE.MALE)
            {
                this.imgSetTag.spriteName = "men";
            }
            else if (in_gender == AvatarEditDefine.GENDER_TYPE.FEMALE)
            {
                this.imgSetTag.spriteName = "women";
            }
            else
            {   //被りの時は非表示
                // Covers MIX and any other gender value.
                this.imgSetTag.spriteName = string.Empty;
            }
            // Resizes the tag to the chosen sprite's native size.
            imgSetTag.MakePixelPerfect();
        }
    }

}
