/*
 * Shows one owned closet item in the list. Init fills the name, image, equip mark, unavailable
 * shading and gender tag from a pack. The item's button either undresses the item or opens its
 * info, depending on whether it is currently shown as selected.
 */
using System;
using UnityEngine;

public class AvatarClosetItemDataView : AvatarItemDataViewBase
{
    public UserAvatarItemData userItem;
    [Header("-- ---------------")]
    [SerializeField] protected GameObject imgEnableBG;

    public void Init(AvatarClosetItemDataViewPack in_pack,
                          Action<UserAvatarItemData> ShowItemInfoModal,
                          Action<UserAvatarItemData> UnDressItem)
    {
        this.userItem = in_pack.userItem;

        this.ShowClosetItemInfoModal = ShowItemInfoModal;
		this.UndressClosetItem = UnDressItem;


        SetData(in_pack.userItem.avatar_item_id, in_pack.userItem.mstItem.name);
        
        if (this.quipdImg != null)
        {
            this.quipdImg.SetActive(in_pack.is_equip);
        }
        if (this.imgEnableBG != null)
        {
            //パーツ予約（使用可能オーバー）になったアイテムビューを薄墨エフェクトを施す
            this.imgEnableBG.SetActive(!in_pack.is_enable);
        }

        this.SetSexTag(in_pack.userItem.mstItem.gender_type);
    }


	#region EVENTS       

	public void OnInfoBtn()
    {
		// Both callbacks must be set. A selected item is undressed, and an unselected one opens
		// the info modal.
		if (this.ShowClosetItemInfoModal != null && this.UndressClosetItem != null)
        {
			if(this.selectedImg.activeSelf)
			{
				this.UndressClosetItem(this.userItem);
			}
			else
			{
				this.ShowClosetItemInfoModal(this.userItem);
			}
        }
    }
	#endregion
}
