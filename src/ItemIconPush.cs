/*
 * An item icon that remembers the ItemData it shows and passes it to a caller-supplied action when
 * OnPushItem is called. With no action set, a push does nothing.
 */
using UnityEngine;
using System;

public class ItemIconPush : ItemIcon {

    private ItemData itemInfo;
    private Action<ItemData> onPushItem;

    public void SetActive(ItemData in_itemInfo, Action<ItemData> in_onPushItem){
        itemInfo = in_itemInfo;
        onPushItem = in_onPushItem;
        SetActive( itemInfo.item_type, itemInfo.item_id, itemInfo.item_count, itemInfo.item_name );
    }

    /// <summary>
    /// イベント連携に対応してインスペクタから紐付け直さないように
    /// </summary>
    void OnPushItem(){
        if( onPushItem != null ){
            onPushItem(itemInfo);
        }
    }
}
