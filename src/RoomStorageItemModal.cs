/*
 * Lists the items in storage under the selected category tab, and opens an info modal for an item
 * once that item's asset bundles have loaded. SetActive refreshes the storage list, selects the
 * first tab and shows the modal. ResetItemList filters storageItemList for the current tab and
 * hands the result to the pool handler. A click on an item stores it in selectedSetFurnitureData,
 * which the load callback reads afterwards. The shop and multiple-storage buttons store a
 * follow-up action in callBackAnimationEnd and then close the modal.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomStorageItemModal : RoomModalBaseWithTab {
	private UserRoomItemData selectedSetFurnitureData;

	public override void SetActive (RoomContext in_context, RoomModalSelecterBase.SELECT_TYPE in_selectType, RoomDefine.CATEGORY_ID in_categoryType)
	{
		// With no context the modal is neither filled nor shown.
		if( in_context == null ) return;

		SetActive( in_context, in_selectType );
		
		UpDateStorageList();
		OnTabBtn(0);

		androidCallback = OnCloseWindow;

		onModal_Appear( false );
	}

	/// <summary>
	/// The ALL tab shows only entries whose tab data is flagged main, and CUSTOM shows everything.
	/// ROOM, NEW, SALE, LIMIT and any other filter show nothing.
	/// </summary>
	protected override bool IsDrawItem(RoomDefine.FILTER_INDEX filter_index, bool mainFlag)
	{
		switch(filter_index){
		case RoomDefine.FILTER_INDEX.ALL:
			// 「全て」タブの場合は、「その他」タブ以外は表示
			if( mainFlag ) return true;
			else return false;

		case RoomDefine.FILTER_INDEX.ROOM: // 未対応
		case RoomDefine.FILTER_INDEX.NEW: // 未対応
		case RoomDefine.FILTER_INDEX.SALE:
		case RoomDefine.FILTER_INDEX.LIMIT:
			return false;
		case RoomDefine.FILTER_INDEX.CUSTOM:
			// 「家具」タブの場合は「その他」タブも表示
			return true;
		default:
			return false;
		}
	}

	protected override void ResetItemList()
	{
		var selectCategoryData = categoryTab.selectCategoryData;
		bool drawFlag = false;
		// 保管庫一覧
		parentDataViews.gameObject.SetActive( true );
		var itemList = new List<UserRoomItemData>();
		// The IsDrawItem test inside depends only on the selected tab, so for a given tab it skips
		// either every entry or none.
		foreach(var storageList in storageItemList.Values){

			// 「その他」は別のタブで表示
			if( ! IsDrawItem( selectCategoryData.filter_index, selectCategoryData.mainFlag ) )
				continue;

			// The first element stands for the whole stack of identical items, so every list in
			// storageItemList must be non-empty.
			var roomItemData = storageList[0];
			drawFlag = false;

			switch( selectCategoryData.filter_index ){
			case RoomDefine.FILTER_INDEX.ALL:	// 全タブ(親／子タブの1個上が一致していればOK)
				// The tab's category one level above its own depth must match the item's. For
				// example, at depth 2 the code compares categoryList[1] of the tab with
				// categoryList[1] of the item, and at depth 0 there is no parent level, so every
				// item is drawn.
				if( selectCategoryData.depth - 1 >= 0 &&
				    selectCategoryData.categoryList[selectCategoryData.depth - 1] == roomItemData.mstItem.categoryList[selectCategoryData.depth - 1] ){
					drawFlag = true;
				}
				if(selectCategoryData.depth - 1 < 0) {
					drawFlag = true;
				}
				
				break;
			case RoomDefine.FILTER_INDEX.CUSTOM:	// 家具　（parentStartCateogryが一致していればOK)
				drawFlag = true;
				// Every level of the tab's category path, checked from the deepest upward, must
				// equal the item's. A tab path [3, 5] rejects an item path [3, 7] at index 1, so
				// the item's list must be at least as long as the tab's.
				for ( var category_ix = selectCategoryData.categoryList.Count - 1; category_ix >= 0 ; category_ix-- )
				{
					if ( selectCategoryData.categoryList[category_ix] != roomItemData.mstItem.categoryList[category_ix] )
					{
						drawFlag = false;
						break;
					}
				}
				break;
			case RoomDefine.FILTER_INDEX.ROOM:
				break;
			}

			if(drawFlag) itemList.Add(roomItemData);
		}

		// The "no items" label shows only when the filter leaves nothing.
		if( itemList.Count > 0 ){
			noListLabel.SetActive( false );
		}else{
			noListLabel.SetActive( true );
		}
				
		poolHandler.SetInfoList<UserRoomItemData>( itemList );

		base.ResetItemList();
	}

	// 倉庫アイテム
	protected override void InitRoomShopItemDataView(PoolPrefabContentsInfo info, object data)
	{
		var dataView = info.prefabComponent as RoomStorageItemDataView;
		dataView.Init( context , data as UserRoomItemData, OnItemInfoBtn);
	}

	public void OnItemInfoBtn(UserRoomItemData in_itemData)
	{
		selectedSetFurnitureData = in_itemData;
		// Entries are keyed so that a repeated animation name is loaded only once. If the normal
		// and avatar animation names are equal, only the entry from the normal animation path is
		// kept.
		Dictionary<string, AssetBundleData> loadData = new Dictionary<string, AssetBundleData>();
		AssetBundleData abData = new AssetBundleData(gameConfig.RoomAssetBundlePath, selectedSetFurnitureData.item_id.ToString());
		loadData.Add(abData.file_name, abData);

		MstRoomItemData item = in_itemData.mstItem;
		string assetName = string.Empty;

		// 通常アニメーションバンドル付加
		if ( item.normal_animation != null && item.normal_animation != string.Empty ) {
			assetName = item.normal_animation;

			if ( ! loadData.ContainsKey( assetName ) ) {
				abData = new AssetBundleData(gameConfig.NormalAnimationAssetBundlePath, assetName);
				loadData.Add(assetName, abData);
			}
		}
		// 着せ替えアニメーションバンドル付加
		if ( item.avatar_animation != null && item.avatar_animation != string.Empty ) { 
			assetName = item.avatar_animation;
			if ( ! loadData.ContainsKey( assetName ) ) {
				abData = new AssetBundleData(gameConfig.AvatarAnimationAssetBundlePath, assetName);
				loadData.Add(assetName, abData);
			}
		}
		// アイテムアニメーションバンドル付加
		if ( item.item_animation != null && item.item_animation != string.Empty ) { 
			assetName = item.item_animation;
			if ( ! loadData.ContainsKey( assetName ) ) {
				abData = new AssetBundleData(gameConfig.ItemAnimationAssetBundlePath, assetName);
				loadData.Add(assetName, abData);
			}
		}

		// Loads every collected bundle, then continues in LoadAssetBundleCallBackStorage, which
		// opens the info modal.
		RoomAssetBundleCache.instance.LoadAssetBundle(UtilSystem.CastCollectionToList<AssetBundleData>(loadData.Values), LoadAssetBundleCallBackStorage);
		sideMenuDraw = false;
	}

	public void OnMultipleStorageButton()
	{
		// Only the follow-up action is stored here; the multiple-storage mode itself starts in
		// CallBackMultipleStorageButton.
		callBackAnimationEnd = CallBackMultipleStorageButton;
		base.OnClose();
	}

	public void CallBackMultipleStorageButton()
	{
		context.furnitureManager.StartMultipleStorage ();
		sideMenuDraw = false;
	}

	public void OnShopButton()
	{
		callBackAnimationEnd = CallBackShopButton;
		base.OnClose();
	}

	public void CallBackShopButton()
	{
		context.selecter.SetActive (context, RoomModalSelecterBase.SELECT_TYPE.SHOP);
		sideMenuDraw = false;
	}
	

	public void OnFavButton()
	{
	}

	public void LoadAssetBundleCallBackStorage()
	{
		// Relies on selectedSetFurnitureData set by OnItemInfoBtn before the load started, and
		// looks up the master item by that item's id.
		var itemData = RoomDataCache.mst.item[selectedSetFurnitureData.item_id];
		RoomStorageItemInfoModal modal = PrefabBehaviour.Load<RoomStorageItemInfoModal>("Prefabs/Room/Modal/Storage/RoomStorageItemInfoModal", context.modalParent);
		// Hands the info modal the selecter's handlers for placing the item from storage and for
		// opening the sale selection.
		modal.SetActive(context,selectedSetFurnitureData,context.selecter.SetStorageFurnitureEntry, context.selecter.OpenSaleFurnitureSelect, null);//倉庫からの出現
	}

}
