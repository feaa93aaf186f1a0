/*
 * Runs the closet screen. On activation it sorts the player's owned items by sort_id, groups them
 * by avatar_item_id into wearable and non-wearable lists, and feeds the rows matching the selected
 * category tab into a prefab pool. Try-on taps toggle one entry per avatar group in the shared
 * context.selectedClosetItemIdList. The save badge counts the groups whose entry differs from the
 * beforeClosetItemIdList baseline, which is captured on activation and again after a save. Selling
 * runs item info, then the quantity modal, the confirm modal and the server call, and finally
 * decrements the cached counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AvatarClosetItemModal : AvatarItemModalBase {
    [SerializeField] private GameObject saveBtn;
    [SerializeField] private GameObject batchParent;
    [SerializeField] private UILabel batchNumLabel;
    
    /// <summary>
    /// Wearable items (IsGender true), keyed by avatar_item_id as a string. Each list holds every
    /// owned copy in sort_id order, and only the first copy becomes a row.
    /// </summary>
    private Dictionary<string, List<UserAvatarItemData>> avaiable_item = new Dictionary<string, List<UserAvatarItemData>>();
    /// <summary>
    /// Owned items that fail IsGender, grouped the same way. Their rows are built with is_enable
    /// false and are listed after the wearable ones.
    /// </summary>
    private Dictionary<string, List<UserAvatarItemData>> unavaiable_item = new Dictionary<string, List<UserAvatarItemData>>();
    /// <summary>
    /// Per-group snapshot of context.selectedClosetItemIdList, taken by GetBeforePackInfo.
    /// UpdateDressChangeSaveBtn compares the live selection against it.
    /// </summary>
    public Dictionary<AvatarDefine.GROUP, string> beforeClosetItemIdList = new Dictionary<AvatarDefine.GROUP, string>();
    
    // ドレスチェンジのアイテム情報
    private UserAvatarItemData selectUserItem;
    // 売却したアイテム情報
    private MstAvatarItemData sellAvatarItemData;
    // 売却したアイテムの個数
    private int selectedItemCount;
    
    /// <summary>
    /// Area初期化.
    /// </summary>
    public void SetActive(AvatarEditContext in_context) {
        // A null context leaves the modal untouched: no pool, tabs or lists are set up.
        if (in_context == null) {
            return;
        }
        
        this.Init(in_context);
        this.poolStrage.Init(InitAvatarClosetItemDataView, "Prefabs/AvatarEdit/Closet/AvatarClosetItemDataView");
        this.poolStrage.SetArea();
        this.poolHandler = new PoolPrefabHandler(this.poolStrage, this.parentDataViews, this.parentDataViews.parent);
        
        // ショップアイテム一覧のタブ生成と表示数のチェック.
        this.categoryTab.Init(OnTabBtn, IsDrawItem);

        // アバター衣装読み込み
        var user_avatar_items = new Dictionary<int, UserAvatarItemData>();
        // Floor of 500 for the scan range. User sort_ids are assigned from 100 upward, so up to
        // 401 items never raise it.
        int max_sort_id = 500;
        foreach (UserAvatarItemData userItem in AvatarEditDataCache.user.item.Values) {
            // 最大値を算出
            max_sort_id = max_sort_id < userItem.sort_id ? userItem.sort_id : max_sort_id;
            // Keyed by sort_id so the loop below can emit items in that order. Sort_ids must be
            // unique, because Dictionary.Add throws on a repeated key.
            user_avatar_items.Add(userItem.sort_id, userItem);
        }
        
        // sort_idの順でソートして表示する.
        List<UserAvatarItemData> sortedUseritem = new List<UserAvatarItemData>();
        // Walks every integer from 0 to max_sort_id and keeps the hits. For example, sort_ids 100,
        // 101 and 102 come out in that order whatever order the cache enumerates them in.
        for(int i = 0; i <= max_sort_id; i++) {
            if (user_avatar_items.ContainsKey(i)) {
                sortedUseritem.Add(user_avatar_items[i]);
            }
        }
        
        // 衣装のみピックアップ
        foreach (UserAvatarItemData userItem in sortedUseritem) {
            // Only ITEM-type entries reach the closet lists; other item types are skipped.
            if (userItem.item_type == AvatarEditDefine.ITEM_TYPE.ITEM) {
                if (this.IsGender(userItem)) {
                    // Copies of the same avatar_item_id share one list, so owning two of an item
                    // yields one key with two entries.
                    if (this.avaiable_item.ContainsKey(userItem.avatar_item_id.ToString())) {
                        this.avaiable_item[userItem.avatar_item_id.ToString()].Add(userItem);
                    } else {
                        List<UserAvatarItemData> itemlist = new List<UserAvatarItemData>();
                        itemlist.Add(userItem);
                        this.avaiable_item.Add(userItem.avatar_item_id.ToString(), itemlist);
                    }
                } else {
                    if (this.unavaiable_item.ContainsKey(userItem.avatar_item_id.ToString())) {
                        this.unavaiable_item[userItem.avatar_item_id.ToString()].Add(userItem);
                    } else {
                        List<UserAvatarItemData> itemlist = new List<UserAvatarItemData>();
                        itemlist.Add(userItem);
                        this.unavaiable_item.Add(userItem.avatar_item_id.ToString(), itemlist);
                    }
                }
            }
        }
        
        // The selection must start empty. GetBeforePackInfo toggles each worn part, and a group
        // that already held the same id would be toggled off instead of on.
        context.selectedClosetItemIdList.Clear();
        // Runs after the lists are filled, because it only registers worn parts that are found in
        // avaiable_item.
        this.GetBeforePackInfo();
        this.OnTabBtn(0);
        // Routes the Android back button to OnCloseWindow while this closet is open.
        ObjectManager.androidBackButtonHandler.SetCallbackButtonPageAndroidOS(this.OnCloseWindow);
    }
    
    /// <summary>
    /// PrefabをInstantiateしたときに呼ばれる.
    /// </summary>
    private void InitAvatarClosetItemDataView(PoolPrefabContentsInfo info, object data) {
        // Each pool entry carries an AvatarClosetItemDataViewPack built by CreateItemList. The row
        // receives the info and undress callbacks.
        var item       = data as AvatarClosetItemDataViewPack;
        var dataView   = info.prefabComponent as AvatarClosetItemDataView;
        
        dataView.Init(item, this.OnItemInfoBtn, this.UnDressItem);
        // Refreshed for every instantiated row, so a newly created view reflects the current
        // selection.
        this.UpdateClosetItemSelectedImage();
    }
    
    /// <summary>
    /// ドレスチェンジ前のアイテム情報を取得する.
    /// </summary>
    protected override void GetBeforePackInfo() {
        base.GetBeforePackInfo();
        
        // For each part listed in beforePackerInfoList after the base call, the matching wearable
        // item is registered in the selection. Because the selection is empty at this point, each
        // call adds its group and returns EQUIP.
        foreach (var packerInfo in this.beforePackerInfoList.Values) {
            if (this.avaiable_item.ContainsKey(packerInfo.partID)) {
                AppDebug.Log("装備のアイテム:" + packerInfo.partID, "Develop");
                this.UpDataClosetSelectedItemData(packerInfo.partID);
            }
        }
        
        // The snapshot copies the selection just built, so right after this call the save badge
        // count is 0.
        this.beforeClosetItemIdList.Clear();
        
        foreach (var itemId in context.selectedClosetItemIdList) {
            this.beforeClosetItemIdList.Add(itemId.Key, itemId.Value);
        }
    }
    
    /// <summary>
    /// Only the ALL, CUSTOM and ROOM filters pass. NEW, SALE, LIMIT, CUSTOM2 and any unlisted value
    /// are hidden in the closet.
    /// </summary>
    protected override bool IsDrawItem(AvatarEditDefine.FILTER_INDEX filter_index, bool mainFlag){
        switch(filter_index){
            case AvatarEditDefine.FILTER_INDEX.ALL:    return true;
            case AvatarEditDefine.FILTER_INDEX.NEW:    return false;
            case AvatarEditDefine.FILTER_INDEX.SALE:   return false;
            case AvatarEditDefine.FILTER_INDEX.LIMIT:  return false;
            case AvatarEditDefine.FILTER_INDEX.CUSTOM: return true;
            case AvatarEditDefine.FILTER_INDEX.CUSTOM2:return false;
            case AvatarEditDefine.FILTER_INDEX.ROOM:   return true;
        }
        return false;
    }
    
    protected override void ResetItemList() {
        // The container is hidden while the new row list is built and handed to the pool.
        this.parentDataViews.gameObject.SetActive(false);
        
        // アイテム生成リスト取得.
        List<AvatarClosetItemDataViewPack> makeitems = new List<AvatarClosetItemDataViewPack>();
        
        // 装着可能なアイテムを決める
        makeitems.AddRange(this.CreateItemList(this.avaiable_item, true));
        // Wearable rows are added first, so non-wearable rows always come after them.
        makeitems.AddRange(this.CreateItemList(this.unavaiable_item, false));
        
        // noListLabel shows only when neither list produced a row for the current tab.
        if (0 < makeitems.Count) {
            this.noListLabel.SetActive(false);
        } else {
            this.noListLabel.SetActive(true);
        }
        
        // Poolに生成リストを入れて一括処理させる.
        this.poolHandler.SetInfoList(makeitems);
        
        base.ResetItemList();
    }
    
    /// <summary>
    /// アバターアイテムリスト作成.
    /// </summary>
    private List<AvatarClosetItemDataViewPack> CreateItemList(
        Dictionary<string, List<UserAvatarItemData>> in_userItemList, bool enable
        ) {
        // 描画するか判定
        bool isDraw = false;
        // The selected tab's category decides both the filter type and the category path that
        // items are matched against.
        MstAvatarItemCategoryData selectedCategory = this.categoryTab.selectCategoryData;
        var itemIndex = selectedCategory.filter_index;
        List<AvatarClosetItemDataViewPack> items = new List<AvatarClosetItemDataViewPack>();
        
        foreach (var userItems in in_userItemList.Values) {
            // フィルターで描画対象外の場合スキップ
            if (!this.IsDrawItem(selectedCategory.filter_index, selectedCategory.mainFlag)) {
                continue;
            }
            
            // Only the first copy represents the item; further copies of the same id add no rows.
            UserAvatarItemData userItem = userItems[0];
            // switchcaseでisDrawの有効判定
            isDraw = false;
            switch (itemIndex) {
                case AvatarEditDefine.FILTER_INDEX.ALL:
                    // A depth of d compares one level, index d-1, of both category lists. With
                    // depth 2, an item shows when its categoryList[1] equals the tab's. A depth of
                    // 0 or less shows every item.
                    if (0 <= (selectedCategory.depth - 1)){
                        if (selectedCategory.categoryList[selectedCategory.depth-1] == userItem.mstItem.categoryList[selectedCategory.depth-1]){
                            isDraw = true;
                        }
                    } else {
                        isDraw = true;
                    }
                    break;
                    
                case AvatarEditDefine.FILTER_INDEX.LIMIT:
                    if (userItem.mstItem.is_limit) {
                        isDraw = true;
                    }
                    break;
                        
                case AvatarEditDefine.FILTER_INDEX.CUSTOM:
                    isDraw = true;
                    // Every level of the tab's category path must match the item's, compared from
                    // the deepest index down. The item's categoryList needs at least as many
                    // entries as the tab's.
                    for (int i = selectedCategory.categoryList.Count - 1; 0 <= i; i--){
                        if (selectedCategory.categoryList[i] != userItem.mstItem.categoryList[i]){
                            isDraw = false;
                            break;
                        }
                    }
                    break;
                // ROOM passes IsDrawItem but leaves isDraw false, so it yields no rows here.
                case AvatarEditDefine.FILTER_INDEX.ROOM:
                    break;
            }
            
            if (!isDraw) {
                continue;
            }
            
            items.Add(new AvatarClosetItemDataViewPack {
                userItem = userItem,
                is_equip = false,
                is_enable = enable
            });
            
            // A row is marked equipped when any part in beforePackerInfoList has this item's id as
            // its partID. The flag is set on the pack that was just added.
            foreach (AvatarPackerInfo packerInfo in this.beforePackerInfoList.Values) {
                if (packerInfo.partID == userItem.avatar_item_id.ToString()) {
                    items[items.Count - 1].is_equip = true;
                    break;
                }
            }
        }
        
        return items;
    }
    
    /// <summary>
    /// 衣装詳細画面を開く.
    /// </summary>
    private void OnItemInfoBtn(UserAvatarItemData in_userItem) {
        // Requests the item's asset bundle by its avatar_item_id. LoadAssetBundleCallBack then
        // tries on selectUserItem, which is assigned below.
        AssetBundleData assetBundleData = new AssetBundleData(gameConfig.AvatarAssetBundlePath, in_userItem.avatar_item_id.ToString());
        AvatarAssetBundleCache.instance.LoadAssetBundle(assetBundleData, this.LoadAssetBundleCallBack);
        this.selectUserItem = in_userItem;
    }
    
    /// <summary>
    /// 読み込み完了時に選択中のアイテムを試着させるコールバック.
    /// </summary>
    public void LoadAssetBundleCallBack() {

        this.TryDress(this.selectUserItem);
    }
    
    /// <summary>
    /// ドレスチェンジを試行.
    /// </summary>
    public void TryDress(UserAvatarItemData in_userItem) {
        // The toggle decides the outcome. EQUIP or UN_EQUIP refreshes the row marks, the save
        // badge and the avatar model; NO_CHANGE leaves everything as it is.
        AvatarDefine.CHANGE_ITEM_STATUS tryStatus = this.UpDataClosetSelectedItemData(in_userItem.avatar_item_id.ToString());
        
        if (tryStatus == AvatarDefine.CHANGE_ITEM_STATUS.EQUIP) {
            this.UpdateClosetItemSelectedImage();
            this.UpdateDressChangeSaveBtn();
            context.avatar.ChangeParts(in_userItem.avatar_item_id, tryStatus);
        } else if (tryStatus == AvatarDefine.CHANGE_ITEM_STATUS.UN_EQUIP) {
            this.UpdateClosetItemSelectedImage();
            this.UpdateDressChangeSaveBtn();
            context.avatar.ChangeParts(in_userItem.avatar_item_id, tryStatus);
        }
    }
    
    /// <summary>
    /// 現在選択しているアイテムを外す.
    /// </summary>
    private void UnDressItem(UserAvatarItemData in_userItem) {
        // Follows the same toggle path as TryDress. Tapping undress on an item in a group that
        // cannot be emptied returns NO_CHANGE and does nothing.
        AvatarDefine.CHANGE_ITEM_STATUS tryStatus = this.UpDataClosetSelectedItemData(in_userItem.avatar_item_id.ToString());
        
        if (tryStatus == AvatarDefine.CHANGE_ITEM_STATUS.EQUIP) {
            this.UpdateClosetItemSelectedImage();
            this.UpdateDressChangeSaveBtn();
            context.avatar.ChangeParts(in_userItem.avatar_item_id, tryStatus);
        } else if (tryStatus == AvatarDefine.CHANGE_ITEM_STATUS.UN_EQUIP) {
            this.UpdateClosetItemSelectedImage();
            this.UpdateDressChangeSaveBtn();
            context.avatar.ChangeParts(in_userItem.avatar_item_id, tryStatus);
        }
    }
    
    /// <summary>
    /// 選択中衣装IDの操作.
    /// </summary>
    /// <returns>着脱の結果</returns>
    public AvatarDefine.CHANGE_ITEM_STATUS UpDataClosetSelectedItemData(string in_itemID) {
        AvatarDefine.CHANGE_ITEM_STATUS result = AvatarDefine.CHANGE_ITEM_STATUS.NONE;
        // The selection holds one id per avatar group, and the model root resolves the group from
        // the item id.
        AvatarDefine.GROUP group = context.avatar.modelRoot.GetGroup(in_itemID);
        
        if (context.selectedClosetItemIdList.ContainsKey(group)) {
            // すでに選択しているかどうか.
            if (AvatarDefine.GROUP_DATA_HASH[group].equipCloset) {
                if (context.selectedClosetItemIdList[group] == in_itemID) {
                    context.selectedClosetItemIdList.Remove(group);
                    result = AvatarDefine.CHANGE_ITEM_STATUS.UN_EQUIP;
                } else {
                    context.selectedClosetItemIdList[group] = in_itemID;
                    result = AvatarDefine.CHANGE_ITEM_STATUS.EQUIP;
                }
            } else {
                // In groups without equipCloset the selected id cannot be removed, so tapping it
                // again returns NO_CHANGE. Another id still replaces it.
                if (context.selectedClosetItemIdList[group] == in_itemID) {
                    AppDebug.Log("※装備を外す事ができないグループです。:" + group, "Develop");
                    result = AvatarDefine.CHANGE_ITEM_STATUS.NO_CHANGE;
                } else {
                    context.selectedClosetItemIdList[group] = in_itemID;
                    result = AvatarDefine.CHANGE_ITEM_STATUS.EQUIP;
                }
            }
        } else {
            // An empty group always takes the id and reports EQUIP.
            context.selectedClosetItemIdList.Add(group, in_itemID);
            result = AvatarDefine.CHANGE_ITEM_STATUS.EQUIP;
        }
        
        return result;
    }
    
    /// <summary>
    /// 装備予定情報を破棄する.
    /// </summary>
    protected override void ClearSelectedLocalDatas() {
        base.ClearSelectedLocalDatas();
        // A fresh dictionary lets GetBeforePackInfo rebuild the selection from empty. Afterwards
        // the baseline equals the selection, so the badge reads 0.
        context.selectedClosetItemIdList = new Dictionary<AvatarDefine.GROUP, string>();
        this.GetBeforePackInfo();
        this.UpdateClosetItemSelectedImage();
        this.UpdateDressChangeSaveBtn();
    }
    
    /// <summary>
    /// ドレスチェンジの保存ボタンを切り替える.
    /// </summary>
    private void UpdateDressChangeSaveBtn() {
        int count = 0;
        bool isInitSelected = false;
        
        Dictionary<AvatarDefine.GROUP, string> changeItemList = new Dictionary<AvatarDefine.GROUP, string>();
        
        // The count starts at the number of baseline groups. The baseline is itself keyed by
        // group, so each group is added once.
        foreach (var itemInfo in this.beforeClosetItemIdList) {
            if (!changeItemList.ContainsKey(itemInfo.Key)) {
                changeItemList.Add(itemInfo.Key, itemInfo.Value);
                count++;
            }
        }
        
        // A group with the same id in both lists cancels its baseline count, and a group with a
        // different id keeps it. A group new to the selection adds one. Example: baseline {A:10,
        // B:20} starts at 2, and selection {A:10, B:21, C:30} gives 2-1+0+1 = 2. A baseline group
        // missing from the selection stays counted.
        foreach (var itemInfo in context.selectedClosetItemIdList) {
            if (changeItemList.ContainsKey(itemInfo.Key)) {
                if (changeItemList[itemInfo.Key] == itemInfo.Value) {
                    count--;
                }
                changeItemList[itemInfo.Key] = itemInfo.Value;
            } else {
                changeItemList.Add(itemInfo.Key, itemInfo.Value);
                count++;
            }
        }
        
        // The save button shows only when at least one group differs.
        this.saveBtn.SetActive(0 < count);
        this.batchNumLabel.text = count.ToString();
    }
    
    /// <summary>
    /// 選択中衣装を再判定.
    /// </summary>
    private void UpdateClosetItemEquipImage() {
        // 選択中IDリスト.
        List<string> selectedIdList = new List<string>();
        // The equipped marks follow the parts the avatar model currently wears, not the pending
        // selection.
        Dictionary<AvatarDefine.GROUP, AvatarPackerInfo> packerInfoList = context.avatar.modelRoot.GetPackerInfoList();
        
        foreach (AvatarPackerInfo packerInfo in packerInfoList.Values) {
            selectedIdList.Add(packerInfo.partID);
        }
        
        foreach (Transform trans in this.parentDataViews) {
            AvatarClosetItemDataView dataView = trans.gameObject.GetComponent<AvatarClosetItemDataView>();
            // Children without an AvatarClosetItemDataView are skipped.
            if (dataView) {
                bool isSelected = selectedIdList.Contains(dataView.userItem.avatar_item_id.ToString());
                if (isSelected) {
                    dataView.quipdImg.SetActive(true);
                } else {
                    dataView.quipdImg.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// ドレスチェンジ保存処理.
    /// </summary>
    private void SaveDressChange() {
        // Nothing is sent when the selection is empty.
        if (0 < context.selectedClosetItemIdList.Count) {
            // アイテムを装着してゴールする.
            context.SaveAvatarItem(avaiable_item, EquipChangeSuccessedCallBack);
        }
    }
    
    /// <summary>
    /// ドレスチェンジ成功時.
    /// </summary>
    private void EquipChangeSuccessedCallBack() {
        // After a save, the row marks are updated to match the model first. Then the selection is
        // rebuilt and re-baselined, so the badge returns to 0.
        this.UpdateClosetItemEquipImage();
        this.ClearSelectedLocalDatas();
    }
    
    private void ShowSellItemModal(MstAvatarItemData avatarItemData){
        var avatarItemSellModalPath = "Prefabs/AvatarEdit/Modal/ModalClosetItemSell";
        
        var modal = PrefabBehaviour.Load<AvatarClosetItemSellModal>(avatarItemSellModalPath, context.modalParent);
        // The owned count comes from AvatarEditDataCache.user.count, so the id must be present
        // there or the indexer throws KeyNotFoundException. ShowSellItemConfirm receives the
        // chosen quantity.
        modal.Init(context, avatarItemData, AvatarEditDataCache.user.count[avatarItemData.avatar_item_id].count, this.ShowSellItemConfirm);
    }

    public void ShowSellItemConfirm(MstAvatarItemData avatarItemData, int selectedItemCount){
        // The item and quantity are kept in fields because SellClosetItem and SuccessedCallBack
        // take no item arguments and read them later.
        sellAvatarItemData = avatarItemData;
        this.selectedItemCount = selectedItemCount;
        
        bool isLimitItem = avatarItemData.is_limit;
        
        var avatarItemSellConfirmModalPath = "Prefabs/AvatarEdit/Modal/ModalClosetItemSellConfirm";

        var modal = PrefabBehaviour.Load<AvatarClosetItemSellConfirmModal>(avatarItemSellConfirmModalPath, context.modalParent);
        // isLimitItem picks which message the confirm modal shows; its OK button calls
        // SellClosetItem.
        modal.Init(context, this.SellClosetItem, isLimitItem);
    }

    private void SellClosetItem() {
        context.connect.sellAvatarItem(sellAvatarItemData.avatar_item_id, selectedItemCount, this.SuccessedCallBack);
    }

    public void SuccessedCallBack(AppData appdata, int statusdata) {
        // Subtracts the sold quantity from the cached count. Owning 3 and selling 2 leaves 1.
        // Selling all 3 leaves 0, and the item's copies then leave user.item and its count leaves
        // user.count.
        AvatarEditDataCache.user.count[sellAvatarItemData.avatar_item_id].AddCouint(selectedItemCount * -1);
        if (AvatarEditDataCache.user.count[sellAvatarItemData.avatar_item_id].count <= 0) {
            foreach (string key in AvatarEditDataCache.user.item.Where(pair => pair.Value.avatar_item_id == sellAvatarItemData.avatar_item_id).Select(pair => pair.Key).ToList()) AvatarEditDataCache.user.item.Remove(key);
            AvatarEditDataCache.user.count.Remove(sellAvatarItemData.avatar_item_id);
        }
        // The message names the item and the quantity sold.
        string successMessage = string.Format("{0}を{1}個売却しました", sellAvatarItemData.name, selectedItemCount);
        this.popOKWindow(successMessage);
    }
}
