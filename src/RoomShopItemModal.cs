/*
 * Runs the room shop drawer. On activation it asks the server for the shop item list, parses the
 * reply into room-extension data and shop item lists, and only then opens the first tab. On each
 * redraw, ResetItemList either shows the room extension panel (room filter) or filters the parsed
 * items into the pooled scroll list. Tapping an item records the selection on the context's
 * selecter and opens an item info modal. That modal's three buttons come back here to
 * place-and-buy, buy-into-storage or buy a room extension. The parsed lists and extension data are
 * fields shared by the server callback and ResetItemList, so their contents depend on the callback
 * having run.
 */
using UnityEngine;
using System.Collections.Generic;


public class RoomShopItemModal : RoomModalBaseWithTab
{

    #region SerializeField

    [SerializeField]
    private GameObject scrollItems;

    #region Modal
    /// <summary>
    /// Can be left empty in the scene: the first room-filter redraw then loads the extension panel
    /// prefab under scrollItems and keeps it here, and later room-filter redraws reuse it.
    /// </summary>
    [SerializeField]
    private RoomExtensionModal roomExtension;
    #endregion


    #endregion

    // Room関係のサーバーデータ
    private RoomExtensionData after;                        // 拡張規模後
    /// <summary>
    /// Both after and before are set only from shop_info.extend_item in the server callback, and
    /// each stays null when its key is missing. They are passed unchanged to the extension panel.
    /// </summary>
    private RoomExtensionData before;                       // 拡張規模前

    /// <summary>
    /// Filled with available items first, then unavailable ones, each group in the server's map
    /// order. ResetItemList keeps this order, so it is also the display order.
    /// </summary>
    private List<RoomShopItemData> shopItemList = new List<RoomShopItemData>();    // ルームショップ一覧
    /// <summary>
    /// The two groups are parsed separately by the server callback and then appended to
    /// shopItemList.
    /// </summary>
    private List<RoomShopItemData> avaiable_item = new List<RoomShopItemData>();    // ルームショップ一覧
    private List<RoomShopItemData> unavaiable_item = new List<RoomShopItemData>();    // ルームショップ一覧

    private bool isSelectItemStorage;
    private System.Action callbackCancel;

    /// <summary>
    /// アイテム一覧のセットアップ処理
    /// </summary>
    public override void SetActive(RoomContext in_context, RoomModalSelecterBase.SELECT_TYPE in_selectType, RoomDefine.CATEGORY_ID in_categoryType, int in_shop_id)
    {
        // A null context returns before base activation, the storage refresh or the server
        // request, so nothing is shown.
        if(in_context == null)
        {
            return;
        }

        SetActive(in_context, in_selectType);

        context.UpDataStorageCountAll();


        //ドロワーを出現させる(1番目のタブを開いた状態にする)ため、OnTabBtnはRoomShopからの情報取得後に実行すること
        context.roomConnect.GetRoomShopItemList(
            GetRoomShopItemListSuccessedCallBack
            , null
            , null);


        // The Android back button closes this window through OnCloseWindow.
        androidCallback = OnCloseWindow;
        // The modal appears before the shop reply arrives; the first tab is opened only later,
        // from the success callback.
        onModal_Appear(false);
    }

    /// <summary>
    /// RoomShopからの情報取得終了後に呼ばれる処理
    /// </summary>
    /// <param name="appdata">Appdata.</param>
    /// <param name="status">Status.</param>
    private void GetRoomShopItemListSuccessedCallBack(AppData appdata, int status)
    {
        // Extension data is optional: each of after and before is parsed only when its own key is
        // present.
        if (UtilAppData.ContentsKeys(appdata, "shop_info", "extend_item"))
        {
            AppData roomExtend = appdata["shop_info"]["extend_item"];
            if (roomExtend.ContainsKey("after"))
            {
                this.after = new RoomExtensionData(roomExtend["after"]);
            }
            if (roomExtend.ContainsKey("before"))
            {
                this.before = new RoomExtensionData(roomExtend["before"]);
            }
        }

        // Items sit under shop_info.item in two maps; each map value is one item's AppData, and
        // the map keys are not used.
        if (UtilAppData.ContentsKeys(appdata, "shop_info", "item"))
        {
            AppData shopRoomItemsInfo = appdata["shop_info"]["item"];

            if (shopRoomItemsInfo.ContainsKey("avaiable_item"))
            {
                foreach (KeyValuePair<object, object> shopRoomItemInfo in shopRoomItemsInfo["avaiable_item"])
                {
                    RoomShopItemData shopItemData = new RoomShopItemData((AppData)shopRoomItemInfo.Value);
                    this.avaiable_item.Add(shopItemData);
                }
            }

            if (shopRoomItemsInfo.ContainsKey("unavaiable_item"))
            {
                foreach (KeyValuePair<object, object> shopRoomItemInfo in shopRoomItemsInfo["unavaiable_item"])
                {
                    RoomShopItemData shopItemData = new RoomShopItemData((AppData)shopRoomItemInfo.Value);
                    this.unavaiable_item.Add(shopItemData);
                }
            }

            // Appending available before unavailable means every filtered list built from
            // shopItemList shows purchasable items first.
            this.shopItemList.AddRange(this.avaiable_item.ToArray());
            this.shopItemList.AddRange(this.unavaiable_item.ToArray());
        }

        // Runs only after parsing, so whatever the first tab draws sees the filled lists and
        // extension data.
        OnTabBtn(0);//コールバックが来てから1個目のボタンを押したことにする
        // The tutorial is notified with the tab object after the first tab has been opened.
        this.context.tutorial.OnShopModal(categoryTab);
    }

    /// <summary>
    /// フィルタタブの種類によって表示するか判定する
    /// </summary>
    protected override bool IsDrawItem(RoomDefine.FILTER_INDEX filter_index, bool mainFlag)
    {
        // The answer depends only on the filter type, mainFlag and the tutorial state, never on an
        // item. So within one ResetItemList pass it is the same for every item.
        switch (filter_index)
        {
            //優先順位1=その他の家具の時、家カテゴリ1階層目のメインタブだった場合は表示しない
            case RoomDefine.FILTER_INDEX.ALL:

                if (mainFlag)
                {
                    return false;
                }
                return true;

            //優先順位2=新着フィルタの場合、チュートリアル中は表示しない
            case RoomDefine.FILTER_INDEX.NEW:

                if (context.tutorial.isTutorial)
                {
                    return false;
                }
                return true;

            //優先順位3=セールフィルタの場合、チュートリアル中は表示しない
            case RoomDefine.FILTER_INDEX.SALE:
                if (this.context.tutorial.isTutorial)
                {
                    return false;
                }
                return true;

            //優先順位4=限定家具フィルタの場合、チュートリアル中は表示しない
            case RoomDefine.FILTER_INDEX.LIMIT:

                if (context.tutorial.isTutorial)
                {
                    return false;
                }
                return true;

            //優先順位5=カスタムフィルタは常に表示
            case RoomDefine.FILTER_INDEX.CUSTOM:
                return true;

            //優先順位6=部屋フィルタは常に表示
            case RoomDefine.FILTER_INDEX.ROOM:
                return true;

            //指定しない
            default:
                return false;
        }
    }

    /// <summary>
    /// Filter別にItemListをリセットする
    /// </summary>
    protected override void ResetItemList()
    {
        MstRoomCategoryData selectDataCategory;

        bool filter = false;    //現在押されているフィルタに設定されているのかを判定する

        selectDataCategory = categoryTab.selectCategoryData;
        // The data view parent is activated for both the room branch and the item branch.
        parentDataViews.gameObject.SetActive(true);
        //ドロワーの種類によって分岐させる
        switch (selectDataCategory.filter_index)
        {
            //部屋フィルタ
            case RoomDefine.FILTER_INDEX.ROOM:
                // The room filter hides the normal item content and uses the extension panel in
                // its place.
                contentsItem.SetActive(false);
                //部屋拡張Modalの表示
                {
                    if (roomExtension == null)
                    {
                        // On first use the prefab is loaded as a child of scrollItems; afterwards
                        // the existing panel is only reactivated. Both paths then re-initialise it
                        // with the current before and after data.
                        roomExtension = PrefabBehaviour.Load<RoomExtensionModal>("Prefabs/Room/Modal/Shop/RoomExtensionModal", scrollItems.transform);
                    }
                    else
                    {
                        roomExtension.ChangeActive(true);
                    }

                    roomExtension.SetActive(this.context, this);
                    roomExtension.Init(this.before, this.after, this.OnItemInfoBtn);
                    // The empty-list label is always hidden under the room filter, even when the
                    // extension data is null.
                    noListLabel.SetActive(false);
                }
                break;
            default:
                //部屋拡張Modalが活性化されていたら非活性化する
                contentsItem.SetActive(true);
                if (roomExtension != null)
                {
                    roomExtension.ChangeActive(false);
                }


                // Rebuilt from scratch on every redraw, so items from a previous filter never
                // carry over.
                List<RoomShopItemData> itemList = new List<RoomShopItemData>();

                foreach (RoomShopItemData shopItemData in this.shopItemList)
                {
                    //ドロワータブの種類によって表示に必要な処理を変更する
                    if (!IsDrawItem(selectDataCategory.filter_index, selectDataCategory.mainFlag))
                    {
                        // Because IsDrawItem ignores the item, a false result skips every item.
                        // The list stays empty and noListLabel is shown.
                        continue;
                    }

                    //無効かつ非表示ならば処理しない
                    if (!shopItemData.is_enable)
                    {
                        // Disabled items are dropped whatever filter is selected.
                        continue;
                    }

                    //フィルタの判定を行う
                    filter = false;//初回はfalseにしておく

                    //フィルタ判定
                    switch (selectDataCategory.filter_index)
                    {
                        //アイテムカテゴリ別
                        case RoomDefine.FILTER_INDEX.ALL:
                            // Compares only the category id at level depth-1 of the tab and the
                            // item; for example, depth 2 compares categoryList[1]. With depth 0
                            // the guard fails, so no item passes.
                            if (selectDataCategory.depth - 1 >= 0 && selectDataCategory.categoryList[selectDataCategory.depth - 1] == shopItemData.mstItem.categoryList[selectDataCategory.depth - 1])
                            {
                                filter = true;
                            }
                            break;

                        case RoomDefine.FILTER_INDEX.NEW:
                            if (shopItemData.is_new)
                            {
                                filter = true;
                            }
                            break;

                        case RoomDefine.FILTER_INDEX.SALE:
                            if (shopItemData.is_sale)
                            {
                                filter = true;
                            }
                            break;

                        case RoomDefine.FILTER_INDEX.LIMIT:

                            // The limited filter uses the master item's is_rare flag rather than
                            // any shop-side flag.
                            if (shopItemData.mstItem.is_rare)
                            {
                                filter = true;
                            }
                            break;

                        case RoomDefine.FILTER_INDEX.CUSTOM:
                            // Starts as a match and turns false at the first differing index.
                            // Every index of the tab's categoryList is checked from last to first,
                            // so the item's categoryList needs at least as many entries.
                            filter = true;

                            // Example: tab [3,5] accepts an item whose list starts 3,5 and rejects
                            // one starting 3,6 at index 1.
                            for (int i = selectDataCategory.categoryList.Count - 1; i >= 0; i--)
                            {
                                if (selectDataCategory.categoryList[i] != shopItemData.mstItem.categoryList[i])
                                {
                                    filter = false;
                                    break;
                                }
                            }
                            break;
                    }

                    //フィルタに当てはまっていたら
                    if (filter)
                    {
                        itemList.Add(shopItemData);
                    }
                }

                // The label reflects whether the filter left any item.
                if (itemList.Count > 0)
                {
                    noListLabel.SetActive(false);
                }
                else
                {
                    noListLabel.SetActive(true);
                }

                // The pooled scroll view receives only the items that passed both the enable check
                // and the filter.
                poolHandler.SetInfoList<RoomShopItemData>(itemList);
                break;
        }

        // The base reset runs after either branch has set up its content.
        base.ResetItemList();
    }

    protected override void InitRoomShopItemDataView(PoolPrefabContentsInfo info, object data)
    {
        RoomShopItemDataView scrollItemContent = info.prefabComponent as  RoomShopItemDataView;

        scrollItemContent.Init(context, data as RoomShopItemData, OnItemInfoBtn);//各ボタンを登録したコンテンツで上書きしているため、型が元々のコンポーネントと違う可能性があるためキャストする
    }

    /// <summary>
    /// ショップボタン
    /// </summary>
    public void SetSwitchActive(bool in_active)
    {
        //FrontPageのSideMenuの場合のみ通信を行う
        if(in_active)
        {
            // True forwards to the side menu's shop button handler; false closes this modal.
            context.sideMenu.OnShopButton();
        }
        else
        {
            OnClose();
        }
    }

    /// <summary>アイテム詳細ボタンを押したときの処理</summary>
    private void OnItemInfoBtn(RoomShopItemData itemData)
    {
        // Uses the tab that is selected now; sideMenuDraw is cleared after the info step.
        OnItemInfoBtn(itemData, categoryTab.selectCategoryData);
        sideMenuDraw = false;
    }

    /// <summary>アイテム詳細ボタンを押したときの処理</summary>
    public void OnItemInfoBtn(RoomShopItemData itemData, MstRoomCategoryData selectCategoryTab)
    {
        // The selection is stored before the room check, so room-extension taps still update the
        // selecter even though no info modal opens for them.
        context.selecter.SetSelectData(itemData, selectCategoryTab);
        //Sideメニューから拡張ボタンを押した場合は何もしない
        if (selectCategoryTab.filter_index == RoomDefine.FILTER_INDEX.ROOM)
        {
            return;
        }

        //アイテム詳細画面を生成する
        RoomShopItemInfoModal shopItemInfo = PrefabBehaviour.Load<RoomShopItemInfoModal>("Prefabs/Room/Modal/Shop/RoomShopItemInfoModal", context.modalParent);
        shopItemInfo.SetActive(context, itemData, OnPutAndPurchase, OnPurchaseAndStorage, OnPurchaseRoom);
    }


    /// <summary>
    /// 配置して購入ボタンが押された時の処理
    /// </summary>
    public void OnPutAndPurchase(RoomShopItemData in_itemData)
    {
        // AB情報データ作成
        Dictionary<string, AssetBundleData> assetBundleList = new Dictionary<string, AssetBundleData>();
        // Reused as the dictionary key for each animation name in turn.
        string file_name = string.Empty;
        {
            // The item's own bundle comes from the room bundle path, is named by room_item_id, and
            // is keyed by the bundle data's file_name.
            AssetBundleData data = new AssetBundleData(gameConfig.RoomAssetBundlePath, in_itemData.mstItem.room_item_id.ToString());
            assetBundleList.Add(data.file_name, data);
        }

        // AB追加（Animation系）
        {
            MstRoomItemData mstItem = in_itemData.mstItem;

            // Each animation name is added only when it is non-empty and not already a key. If two
            // fields share a name, only the first one's path is used (normal, then avatar, then
            // item). For example, normal "a" and avatar "a" load once, from the normal animation
            // path.
            if (mstItem.normal_animation != null && mstItem.normal_animation != string.Empty)
            {
                file_name = mstItem.normal_animation;
                if (!assetBundleList.ContainsKey(file_name))
                {
                    AssetBundleData data = new AssetBundleData(gameConfig.NormalAnimationAssetBundlePath, file_name);
                    assetBundleList.Add(file_name, data);
                }
            }

            // AB追加（Animation系）
            if (mstItem.avatar_animation != null && mstItem.avatar_animation != string.Empty)
            {
                file_name = mstItem.avatar_animation;
                if (!assetBundleList.ContainsKey(file_name))
                {
                    AssetBundleData data = new AssetBundleData(gameConfig.AvatarAnimationAssetBundlePath, file_name);
                    assetBundleList.Add(file_name, data);
                }
            }

            // AB追加（Animation系）
            if (mstItem.item_animation != null && mstItem.item_animation != string.Empty)
            {
                file_name = mstItem.item_animation;
                if (!assetBundleList.ContainsKey(file_name))
                {
                    AssetBundleData data = new AssetBundleData(gameConfig.ItemAnimationAssetBundlePath, file_name);
                    assetBundleList.Add(file_name, data);
                }
            }
        }

        // Placement starts only in the completion callback, after the item and all its animation
        // bundles have loaded.
        RoomAssetBundleCache.instance.LoadAssetBundle(UtilSystem.CastCollectionToList(assetBundleList.Values),
                                                      () =>
                                                      {
                                                          this.context.selecter.SetShopFurnitureEntry(in_itemData);
                                                      });

        // The modal hides right after the load is requested, without waiting for it to finish.
        sideMenuDraw = false;
        SetVisible(false);
    }

    /// <summary>
    /// 購入して倉庫に仕舞うボタンが押された時の処理
    /// </summary>
    public void OnPurchaseAndStorage(RoomShopItemData in_itemData)
    {
        MstRoomItemData mstItem = RoomDataCache.mst.item[in_itemData.item_id];


        // Opens the confirmation with the storage flag set and the selecter's purchase handler as
        // its action; no close callback is given.
        RoomShopPurchaseConfirmModal purchaseConfirm = PrefabBehaviour.Load<RoomShopPurchaseConfirmModal>("Prefabs/Room/Modal/Shop/RoomShopPurchaseConfirmModal", context.modalParent);
        purchaseConfirm.SetActive(context, in_itemData, true, this.context.selecter.OnPurchaseBtn, null);

        sideMenuDraw = false;
    }

    /// <summary>
    /// 部屋の拡張を行った時の処理
    /// </summary>
    public void OnPurchaseRoom(RoomShopItemData in_itemData)
    {
        MstRoomItemData mstItem = RoomDataCache.mst.item[in_itemData.item_id];


        RoomShopPurchaseConfirmModal purchaseConfirm = PrefabBehaviour.Load<RoomShopPurchaseConfirmModal>("Prefabs/Room/Modal/Shop/RoomShopPurchaseConfirmModal", context.modalParent);
        // No purchase action is given, so the confirmation's purchase button only hides it.
        purchaseConfirm.SetActive(context, in_itemData, true, null, null);
    }
}
