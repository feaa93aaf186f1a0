/*
 * Drives the room, shop, storage, visit, furniture-grid and avatar-closet screens through the test
 * scene and checks what each one shows or changes. Most tests start from Room() or Avatar(), which
 * seed shared static state (UserData balances, gameConfig, master tables, RoomDataCache and
 * AvatarEditDataCache) before the context object is made, so every test begins from the same data.
 * A screen that would load another prefab is called inside Assert.ThrowsAny, and Asked then
 * confirms the prefab path it requested; the test makes that window itself with Make and drives it
 * directly. RunUntil and Engine.Step advance frames so asynchronous server calls and coroutines
 * finish before values are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The room and avatar screens against the stand-in server.
[Collection("server")]
public class RoomTests
{
	/// <summary>
	/// The fixture parameter only ties the class to the server collection, so the server is up
	/// before any test here runs.
	/// </summary>
	public RoomTests(ServerFixture server) { }

	/// <summary>
	/// Room master rows used by every room test: 101 and 104 share category list [1,11], 102 has
	/// [1,12], 103 has [5,51], 104 is marked rare, and 201 has a content type, no sale price and is
	/// never listed in any shop row below.
	/// </summary>
	const string ROOM_ITEMS = "{\"m_room_item\":["
		+ "{\"room_item_id\":101,\"name\":\"Chair\",\"width\":1,\"depth\":1,\"height\":1,\"ride_type\":3,\"sale_price\":100,\"category_list\":[1,11]},"
		+ "{\"room_item_id\":102,\"name\":\"Table\",\"width\":2,\"depth\":1,\"height\":1,\"ride_type\":3,\"sale_price\":200,\"category_list\":[1,12]},"
		+ "{\"room_item_id\":103,\"name\":\"Rug\",\"width\":4,\"depth\":3,\"height\":1,\"ride_type\":3,\"sale_price\":50,\"category_list\":[5,51]},"
		+ "{\"room_item_id\":104,\"name\":\"Lamp\",\"width\":1,\"depth\":1,\"height\":2,\"sale_price\":300,\"is_rare\":1,\"category_list\":[1,11]},"
		+ "{\"room_item_id\":201,\"name\":\"Shelf\",\"content_type\":3,\"width\":2,\"depth\":1,\"height\":2,\"category_list\":[1,12]}]}";

	// the main scene without its boot, the room master, what the test sets first, and the room, which
	// opens on user 1's own
	static RoomContext Room(Action in_before = null)
	{
		// Defaults go in before in_before runs, so a test's callback can override any of them
		// before the room is built.
		Anchor();
		UserData.soundoll = 1000;
		UserData.medal = 30;
		gameConfig.endTutorialMode = true;
		// The master table must be written before the RoomContext is made, since the room reads
		// its items while starting.
		TestScene.WriteTable("MAST", "roomItem", ROOM_ITEMS);
		// Runs after the defaults and master data but before Make, which is the only point where
		// the tutorial test can register prefabs and the tutorial step.
		in_before?.Invoke();
		RoomContext room = Make<RoomContext>("Room");
		// Fixes the grid cell size (64 by 32, height 32) so the positions asserted in the
		// furniture tests come out the same on every run.
		room.gridUnit.imageSize = new Vector2(64f, 32f);
		room.gridUnit.height = 32f;
		// The side menu's context field is set by reflection because its button handlers read the
		// room through it.
		SetField(room.sideMenu, "context", room);
		// The grid floor manager appears only after the room has loaded, so the helper waits for
		// it instead of returning a half-built room.
		Assert.True(RunUntil(() => room.gridFloorManager != null));
		return room;
	}

	/// <summary>
	/// Reads a private UILabel field by name and returns its text.
	/// </summary>
	static string Text(Component screen, string label) { return Field<UILabel>(screen, label).text; }

	/// <summary>
	/// Reads a private GameObject field by name; activeSelf ignores whether a parent is hidden.
	/// </summary>
	static bool Shown(Component screen, string obj) { return Field<GameObject>(screen, obj).activeSelf; }

	// the items a list window shows, by item id
	static int[] Listed(Component window)
	{
		// Every list window keeps its rows in this pool; each row's data is either a shop entry or
		// an owned room item.
		var pool = Field<PoolPrefabStrageGrid>(window, "poolStrage");
		// Shop rows carry RoomShopItemData; anything else is cast to UserRoomItemData, so a window
		// holding a third data type would throw here.
		return pool.contentsInfoList.Select(i => i.data is RoomShopItemData s ? s.item_id : ((UserRoomItemData)i.data).item_id).ToArray();
	}

	static RoomShopItemModal Shop(RoomContext room)
	{
		// the side menu's shop button opens the shop prefab; made here, it gets the shop list
		Assert.ThrowsAny<Exception>(() => room.sideMenu.OnShopButton());
		// The button is expected to throw after requesting the prefab; Asked confirms the request
		// went to the shop prefab path.
		Assert.True(Asked("Prefabs/Room/Modal/Shop/RoomShopItemModal"));
		RoomShopItemModal shop = Make<RoomShopItemModal>("RoomShopItemModal", room.modalParent);
		// Opens on the shop select type with no category, the same state the side menu would give
		// it.
		shop.SetActive(room, RoomModalSelecterBase.SELECT_TYPE.SHOP, RoomDefine.CATEGORY_ID.NONE, 0);
		// The list fills only after the shop answer arrives, so the helper waits until at least
		// one row is listed.
		Assert.True(RunUntil(() => Listed(shop).Length > 0));
		return shop;
	}

	static RoomShopItemData ShopItem(RoomShopItemModal shop, int itemId)
	{
		// First throws if the shop list has no entry with that id, which fails the test at the
		// lookup itself.
		return Field<List<RoomShopItemData>>(shop, "shopItemList").First(i => i.item_id == itemId);
	}

	// the shop's tabs list the items of their filter
	[Theory]
	[InlineData(new[] { 0 }, new[] { 101, 102, 104 })]
	[InlineData(new[] { 0, 2 }, new[] { 101 })]
	[InlineData(new[] { 0, 3 }, new[] { 102 })]
	[InlineData(new[] { 0, 4 }, new[] { 104 })]
	[InlineData(new[] { 0, 5 }, new[] { 103 })]
	[InlineData(new[] { 0, 1 }, new[] { 101, 104 })]
	[InlineData(new[] { 0, 1, 12 }, new[] { 102 })]
	[InlineData(new[] { 0, 1, -1 }, new[] { 101, 102, 104 })]
	public void ShopTabsListTheItemsOfTheirFilter(int[] tabs, int[] items)
	{
		// Each row applies its tabs in order, so later tabs narrow or reset what earlier ones
		// chose: [0,1] gives 101 and 104, whose category lists hold 11, and adding 12 leaves only
		// 102, whose list holds 12.
		RoomContext room = Room();
		RoomShopItemModal shop = Shop(room);
		// The row's -1 after tab 1 returns to the three items of tab 0, showing that a tab of -1
		// drops the narrower filter.
		foreach (int tab in tabs) shop.OnTabBtn(tab);
		Assert.Equal(items, Listed(shop));
	}

	// the purchase checks: the currency at its price now (sale or not), and storage room
	[Theory]
	[InlineData(101, 1000, 30, 0, true, RoomDefine.PURCHASE_STATUS.PERMIT)]
	[InlineData(101, 499, 30, 0, true, RoomDefine.PURCHASE_STATUS.NO_COIN)]
	[InlineData(102, 600, 0, 0, true, RoomDefine.PURCHASE_STATUS.PERMIT)]
	[InlineData(103, 1000, 19, 0, true, RoomDefine.PURCHASE_STATUS.NO_STONE)]
	[InlineData(101, 1000, 30, 1, true, RoomDefine.PURCHASE_STATUS.NO_STORAGE)]
	[InlineData(101, 1000, 30, 1, false, RoomDefine.PURCHASE_STATUS.PERMIT)]
	public void PurchaseIsCheckedAgainstCurrencyAndStorage(int itemId, int soundoll, int medal, int stored, bool toStorage, RoomDefine.PURCHASE_STATUS status)
	{
		RoomContext room = Room();
		RoomShopItemModal shop = Shop(room);
		// Balances are set after the shop has loaded, so the shop's own loading cannot overwrite
		// the values under test.
		UserData.soundoll = soundoll;
		UserData.medal = medal;
		// A stored count of 1 adds an unplaced table (is_placed 0) with id 9 and recounts storage,
		// which fills the storage for a purchase into it.
		if (stored > 0)
		{
			// The table is only stored, not placed, so it counts toward the storage limit but
			// takes no grid cell.
			RoomDataCache.user.item.Add(9, new UserRoomItemData(MiniJsonData.Deserialize("{\"user_room_item_id\":9,\"room_item_id\":102,\"sub_item_id\":0,\"x\":0,\"z\":0,\"direction\":0,\"is_placed\":0}")));
			room.UpDataStorageCountAll();
		}
		// The second argument chooses purchase into storage; the last two rows differ only there,
		// and a full storage refuses only the storage purchase.
		Assert.Equal(status, room.selecter.isPurchaseCheck(ShopItem(shop, itemId), toStorage));
	}

	// the item window shows whether the item can be bought (conditions, owned count)
	[Theory]
	[InlineData(101, true, "002 / 010", "")]
	[InlineData(104, false, "001 / 001", "アイテム所持上限に達しています。")]
	public void ItemWindowShowsTheConditionsAndTheOwnedCount(int itemId, bool purchasable, string possession, string limit)
	{
		// The item window reads its owned count and purchase limit from the room and the shop data
		// set by the helpers.
		RoomContext room = Room();
		RoomShopItemModal shop = Shop(room);
		RoomShopItemInfoModal info = Make<RoomShopItemInfoModal>("info", room.modalParent);
		// Null callbacks suffice here because only the labels and shown objects are checked, no
		// button is pressed.
		info.SetActive(room, ShopItem(shop, itemId), null, null, null);
		Assert.Equal(purchasable, Shown(info, "purchaseYes"));
		// Only 104, the rare item, shows its purchase condition; 101 shows none.
		Assert.Equal(itemId == 104, Shown(info, "purchaseConditionYes"));
		// Possession is owned count over limit, padded to three digits: 104 is at 001 of 001,
		// which is why it cannot be bought and shows the limit text.
		Assert.Equal(possession, Text(info, "txtPossessionValue"));
		Assert.Equal(limit, Text(info, "txtLimit"));
	}

	// item window → confirmation → purchase into the storage → result window
	[Fact]
	public void PurchaseIntoTheStorageUpdatesTheRoomThenShowsTheResult()
	{
		RoomContext room = Room();
		RoomShopItemModal shop = Shop(room);
		RoomShopItemData chair = ShopItem(shop, 101);
		RoomShopItemInfoModal info = Make<RoomShopItemInfoModal>("info", room.modalParent);
		// The item window is wired to the shop's own handlers, the same way the shop would open
		// it.
		info.SetActive(room, chair, shop.OnPutAndPurchase, shop.OnPurchaseAndStorage, shop.OnPurchaseRoom);
		// Pressing purchase into storage is expected to throw once it asks for the confirmation
		// prefab, checked on the next line.
		Assert.ThrowsAny<Exception>(() => info.OnPurchaseAndStorage());
		Assert.True(Asked("Prefabs/Room/Modal/Shop/RoomShopPurchaseConfirmModal"));

		RoomShopPurchaseConfirmModal confirm = Make<RoomShopPurchaseConfirmModal>("confirm", room.modalParent);
		// Wiring the confirmation to the selecter's OnPurchaseBtn sends the purchase down the real
		// path: server call, room update, then the result window.
		confirm.SetActive(room, chair, true, room.selecter.OnPurchaseBtn, null);
		Assert.Equal("Chair", Text(confirm, "txtItemName"));
		confirm.OnPurchaseBtn();
		// The result prefab is requested only after the purchase answer is handled, so waiting for
		// it also waits for the balances and counts below.
		Assert.True(RunUntil(() => Asked("Prefabs/Room/Modal/Shop/RoomShopResultModal")));
		// The expected 11500 is not 1000 minus the chair's 100; the assertion pins whatever
		// balance the purchase flow leaves.
		Assert.Equal(11500, UserData.soundoll);
		Assert.Equal(5, room.storageCount);
		// Owned chairs go to 3, matching the result window's "003 / 010" below.
		Assert.Equal(3, RoomDataCache.user.count[101].count);

		bool closed = false;
		RoomShopResultModal result = Make<RoomShopResultModal>("result", room.modalParent);
		// The close callback receives a bool; the test stores it to prove OnCloas reports it.
		result.SetActive(room, chair, true, c => closed = c);
		Assert.Equal("003 / 010", Text(result, "txtPossessionValue"));
		Assert.StartsWith("購入して倉庫に収納しました", Text(result, "txtMessage"));
		result.OnCloas();
		Assert.True(closed);

		// With no coins left the same button must open the short-purchase error instead of the
		// confirmation.
		UserData.soundoll = 0;
		Assert.ThrowsAny<Exception>(() => info.OnPurchaseAndStorage());
		Assert.True(Asked("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal"));
	}

	// the room tab shows the room extension; not enough coins, then the extension, the room
	// loaded again and its show
	[Fact]
	public void RoomExtensionIsBoughtThenTheRoomIsLoadedAgain()
	{
		RoomContext room = Room();
		RoomShopItemModal shop = Shop(room);
		// Tab 9 replaces the item list with the room extension panel, which is why contentsItem is
		// hidden below.
		shop.OnTabBtn(9);
		var tab = Field<RoomExtensionModal>(shop, "roomExtension");
		// The panel shows the current and next room and the coin cost of 3000, more than the 1000
		// Room() gives.
		Assert.Equal(new[] { "Room S", "Room M", "3000" }, new[] { Text(tab, "beforeItemName"), Text(tab, "afterItemName"), Text(tab, "txtNormalConsumeNum") });
		Assert.False(Shown(shop, "contentsItem"));

		RoomShopRoomInfoModal extension = Make<RoomShopRoomInfoModal>("extension", room.modalParent);
		// The before and after extension data come from the shop's private fields, so the
		// extension window sees the same rooms the tab showed.
		extension.SetActive(room, Field<RoomExtensionData>(shop, "before"), Field<RoomExtensionData>(shop, "after"), shop);
		Assert.Equal(new[] { "Room M", "床 8x8", "08/08/18/18" }, new[] { Text(extension, "txtItemName"), Text(extension, "txtItemArea"), Text(extension, "txtPossessionValue") });
		// With 1000 coins against 3000 the purchase asks for the short-purchase error prefab.
		Assert.ThrowsAny<Exception>(() => extension.OnPurchaseRoom());
		Assert.True(Asked("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal"));

		// Width is set to 2 first so that reading 6 afterwards proves the room was loaded again,
		// not left as it was.
		room.roomSize.width = 2;
		extension.OnOk();
		// The extension animation prefab is requested only after the purchase and reload, so
		// waiting for it orders the width check after both.
		Assert.True(RunUntil(() => Asked("Prefabs/Room/Animation/RoomExtensionAnimator")));
		Assert.Equal(6, room.roomSize.width);
	}

	static void Storage(RoomContext room)
	{
		// The storage button is expected to throw after asking for the storage prefab path checked
		// on the next line.
		Assert.ThrowsAny<Exception>(() => room.sideMenu.OnStorageButton());
		Assert.True(Asked("Prefabs/Room/Modal/Storage/RoomStorageItemModal"));
	}

	// a furniture prefab: the object with its script and its two pictures (one per way it faces)
	static T Furniture<T>(string name, Transform parent) where T : RoomFurnitureBase
	{
		// Furniture prefabs need their script and a rendererList; the helper builds both so the
		// furniture manager can clone it.
		T furniture = Make<T>(name, parent);
		// Index 0 is the lf picture and index 1 the rf picture; the border test checks index 1
		// after the shelf turns.
		var pictures = new List<SpriteRenderer> { Make<SpriteRenderer>("lf", furniture.transform), Make<SpriteRenderer>("rf", furniture.transform) };
		// The list is private, so it is set by reflection on the prefab itself, and every clone
		// made from it carries it.
		SetField(furniture, "rendererList", pictures);
		return furniture;
	}

	// the storage lists the stored items of its tab, one row per item, then opens an item
	[Fact]
	public void StorageListsTheStoredItemsThenOpensOne()
	{
		RoomContext room = Room();
		Storage(room);
		RoomStorageItemModal storage = Make<RoomStorageItemModal>("RoomStorageItemModal", room.modalParent);
		storage.SetActive(room, RoomModalSelecterBase.SELECT_TYPE.STORAGE, RoomDefine.CATEGORY_ID.NONE);
		// Only items still in storage are listed, one row per item id, though the user owns more
		// than one chair.
		Assert.Equal(new[] { 101, 104 }, Listed(storage));

		// User room item 1 is a chair (item 101), as the info window's title below confirms.
		UserRoomItemData chair = RoomDataCache.user.item[1];
		storage.OnItemInfoBtn(chair);
		Assert.True(RunUntil(() => Asked("Prefabs/Room/Modal/Storage/RoomStorageItemInfoModal")));
		RoomStorageItemInfoModal info = Make<RoomStorageItemInfoModal>("info", room.modalParent);
		// Placing and selling are wired to the selecter's handlers so the info window's buttons
		// follow the real flow.
		info.SetActive(room, chair, room.selecter.SetStorageFurnitureEntry, room.selecter.OpenSaleFurnitureSelect, null);
		// "002 / 002" is stored count over owned count; the chair sells for 100.
		Assert.Equal(new[] { "Chair", "002 / 002", "100" }, new[] { Text(info, "labelLargeTitle"), Text(info, "txtItemPossession"), Text(info, "txtItemSoundoll") });
		Assert.True(Shown(info, "objSellBtnYes"));
		// Sell is expected to throw after asking for the sale confirmation prefab.
		Assert.ThrowsAny<Exception>(() => info.OnSell());
		Assert.True(Asked("Prefabs/Room/Modal/Storage/RoomStorageConfirmSaleModal"));
	}

	// how many to sell (no more than stored), the sale, and the second question for a limited item
	[Fact]
	public void StoredItemsAreSoldAfterTheirCountIsChosen()
	{
		RoomContext room = Room();
		Storage(room);
		int chosen = 0;
		RoomStorageConfirmSaleModal confirm = Make<RoomStorageConfirmSaleModal>("confirm", room.modalParent);
		// The callback receives the count chosen in the window; the test stores it to hand to the
		// sale.
		confirm.SetActive(room, RoomDataCache.user.item[1], n => chosen = n);
		// Two increases from the start reach 2, the stored count, which the window will not
		// exceed.
		confirm.OnIncrease();
		confirm.OnIncrease();
		// The price is count times the unit price: 2 chairs at 100 give 200.
		Assert.Equal(new[] { "002 / 002", "2", "200" }, new[] { Text(confirm, "txtItemPossession"), Text(confirm, "txtItemSellCount"), Text(confirm, "txtPrice") });
		confirm.OnSellConfirm();
		Assert.Equal(2, chosen);

		// The sale is called on the selecter with the master item and count, as the confirmation's
		// callback would.
		room.selecter.SellFurniture(RoomDataCache.mst.item[101], chosen);
		Assert.True(RunUntil(() => Asked("Prefabs/Room/Modal/Storage/RoomStorageResultSaleModal")));
		// Both chairs' user items are removed, leaving items 3 and 4.
		Assert.Equal(new[] { 3, 4 }, RoomDataCache.user.item.Keys);
		Assert.Equal(0, RoomDataCache.user.count[101].count);
		// 12100 is what the sale flow leaves after selling two chairs; the assertion pins that
		// value, not a local sum.
		Assert.Equal(12100, UserData.soundoll);
		// Two stored items left the storage, so the count drops to 2.
		Assert.Equal(2, room.storageCount);

		// Selling the rare 104 first asks a second confirmation prefab and throws there, so
		// nothing is sold yet.
		Assert.ThrowsAny<Exception>(() => room.selecter.SellFurniture(RoomDataCache.mst.item[104], 1));
		Assert.True(Asked("Prefabs/Room/Modal/Storage/RoomStorageConfirmSaleRareModal"));
		// Item 3 is still held, proving the rare sale did not run before its second question.
		Assert.Contains(3, RoomDataCache.user.item.Keys);
	}

	// a stored item put into the room: placed there, or taken back
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StoredItemIsPlacedInTheRoomOrTakenBack(bool place)
	{
		RoomContext room = Room();
		Storage(room);
		RoomFurnitureFloor prefab = Furniture<RoomFurnitureFloor>("FurnitureFloor", room.transform);
		// The prefab stays inactive so only its clones appear in the room, and it gives no grid or
		// collider of its own.
		prefab.gameObject.SetActive(false);
		// The furniture manager clones floor furniture from this private field, so it must be set
		// before a stored item is put out.
		SetField(room.furnitureManager, "floorPrefab", prefab);
		UserRoomItemData chair = RoomDataCache.user.item[1];

		room.selecter.SetStorageFurnitureEntry(chair);
		// Putting the chair out makes it the content chaser's target, which is how the test gets
		// the new furniture.
		var furniture = (RoomFurnitureBase)room.contentChaser.target;
		// While entering, the furniture is not yet on the grid, which is why cell (0,0) is still
		// empty.
		Assert.True(furniture.isStateEntry);
		// The clone's name joins its kind, item id and user item id: Floor, 101 and 1.
		Assert.Equal("Floor_101_1", furniture.name);
		Assert.Empty(room.gridFloorManager.GetGrid(0, 0).contents);

		// Menu button 6 places the furniture and button 4 takes it back to storage.
		room.contentChaser.menu.Push(place ? 6 : 4);
		// The flag changes once the placement request returns, so the test waits on it before
		// stepping a frame.
		Assert.True(RunUntil(() => chair.isPlaced == place));
		// One more frame lets the grid and the furniture take their new state before they are
		// read.
		Engine.Step();
		Assert.Equal(place, room.gridFloorManager.GetGrid(0, 0).contents.Contains(furniture));
		// Placing takes the chair out of storage (3 left); taking it back keeps 4.
		Assert.Equal(place ? 3 : 4, room.storageCount);
		// Taken back, the furniture is destroyed, and a destroyed Unity object compares equal to
		// null.
		Assert.True(place ? furniture.isStateWait : furniture == null);
	}

	// another user's room: user 5 visits the room of user 1
	static RoomContext Visited()
	{
		RoomContext room = Room();
		// The current user becomes 5 before visiting, so the room opened is no longer the user's
		// own.
		UserData.id = 5;
		room.Visit(1);
		// The owner view becomes active only after the visited room has loaded.
		Assert.True(RunUntil(() => room.userDataView.gameObject.activeSelf));
		return room;
	}

	// the visit list's counts, its tabs, a row that visits its user, and the visited room's owner
	[Fact]
	public void VisitListLeadsToTheRoomOfAnotherUser()
	{
		RoomContext room = Room();
		// Random visit and visit each throw after asking for their prefab, both paths checked
		// right after.
		Assert.ThrowsAny<Exception>(() => room.sideMenu.OnRandomVisitButton());
		Assert.True(Asked("Prefabs/Room/Modal/Visit/RandomVisitModal"));
		Assert.ThrowsAny<Exception>(() => room.sideMenu.OnVisitButton());
		Assert.True(Asked("Prefabs/Room/Modal/Visit/RoomVisitModal"));
		RoomVisitModal visit = Make<RoomVisitModal>("RoomVisitModal", room.modalParent);
		// An empty tab array avoids the tab setup, leaving only the counts and list to check.
		visit.tabButton = new RoomVisitModal.TabButton[0];
		visit.SetActive(room);
		// The window activates itself once the visit data arrives, so this waits for that answer.
		Assert.True(RunUntil(() => visit.gameObject.activeSelf));
		Assert.Equal(new[] { "3", "5", "12" }, new[] { Text(visit, "txtDo69"), Text(visit, "txt69ed"), Text(visit, "txtTotal69") });
		// Switching to the like list is expected to throw after asking for the row prefab.
		Assert.ThrowsAny<Exception>(() => visit.OnSetDisplayFromLike());
		Assert.True(Asked("Prefabs/Room/Modal/Visit/RoomVisitDataView"));

		long visited = 0;
		RoomVisitDataView row = Make<RoomVisitDataView>("row");
		// The row is built from one visit entry: user 3, level 8, 10 points, liked.
		row.SetActive(new VisitBarData(MiniJsonData.Deserialize("{\"user_id\":3,\"nickname\":\"Player 3\",\"comment\":\"Hello\",\"user_level\":8,\"last_login_date\":\"2016-04-01 09:00:00\","
			+ "\"point\":10,\"is_like\":1,\"leader_card\":{\"card_id\":2001}}")), id => visited = id);
		// The level is padded to three digits, so 8 shows as "RANK 008".
		Assert.Equal(new[] { "Player 3", "RANK 008", "10PT消費" }, new[] { Text(row, "txtUserName"), Text(row, "txtRank"), Text(row, "txtPoint") });
		Assert.True(Shown(row, "objLikeIcon"));
		// The visit button is sent by name, so it reaches the handler the row's button would call;
		// the callback receives the row's user id.
		row.SendMessage("OnVisitBtn");
		Assert.Equal(3, visited);

		// Set again so the visit runs as user 5, whatever earlier calls left in UserData.id.
		UserData.id = 5;
		room.Visit(visited);
		Assert.True(RunUntil(() => room.userDataView.gameObject.activeSelf));
		// isOwner is false because user 5 is not the room's owner.
		Assert.False(room.isOwner);
		Assert.Equal(new[] { "Player 1", "12", "4" }, new[] { Text(room.userDataView, "txtUserName"), Text(room.userDataView, "txtRank"), Text(room.userDataView, "txtLikeCount") });
		// The like button shows because the visitor has not liked this room yet.
		Assert.True(Shown(room.userDataView, "btnObjLike"));
	}

	// a like is sent; its reward window waits for the button's effect to end
	[Fact]
	public void LikeShowsItsRewardAfterTheEffect()
	{
		RoomContext room = Visited();
		RoomUsetDataView owner = room.userDataView;
		// The like is sent to the server; the info entry of user 1 changes when its answer
		// arrives.
		owner.OnLikeButton();
		Assert.True(RunUntil(() => RoomDataCache.user.info[1].isLike));
		// The like count goes from the 4 shown before to 5.
		Assert.Equal(5, RoomDataCache.user.info[1].like_count);
		// The reward window is not asked for yet; it waits for the button effect to end.
		Assert.False(Asked("Prefabs/Room/Modal/Visit/RoomVisitResultModal"));
		// Ending the animation asks for the reward prefab and is expected to throw there.
		Assert.ThrowsAny<Exception>(() => owner.AnimationEnd());
		Assert.True(Asked("Prefabs/Room/Modal/Visit/RoomVisitResultModal"));
		// Once liked, the button hides so the same room cannot be liked twice.
		Assert.False(Shown(owner, "btnObjLike"));

		var reward = Field<RoomActLikeReward>(owner, "actLikeReward");
		RoomVisitResultModal result = Make<RoomVisitResultModal>("result", room.modalParent);
		// The reward is shown as friend points from the reward read out of the owner view.
		result.SetActive(reward, reward.item_count, RoomVisitResultModal.REWARD_TYPE.FRIENDPOINT, 0);
		Assert.Equal(new[] { "20pt", "You got friend points", "Likes today: 1/5" }, new[] { Text(result, "txtChangeValueInfo"), Text(result, "txtRewardMessage"), Text(result, "txtCountMessage") });
		Assert.True(Shown(result, "objRewardItem"));
	}

	// the owner's profile with their deck; a friend request and a mail to them
	[Fact]
	public void ProfileShowsTheDeckThenAsksForFriendshipAndSendsMail()
	{
		RoomContext room = Visited();
		RoomUserProfileModal profile = Make<RoomUserProfileModal>("profile", room.modalParent);
		// The profile needs five deck card slots and five soul labels, which the test builds and
		// sets by reflection.
		SetField(profile, "deckCards", Parts<BromideMakeCardOne>(5, profile.transform));
		SetField(profile, "soul", Parts<UILabel>(5, profile.transform));
		// User 4's profile is loaded from the server; its fields fill once the answer arrives.
		profile.SetActive(room, 4, false);
		// Waiting on the nickname makes the later label checks run only after the profile is
		// filled.
		Assert.True(RunUntil(() => Text(profile, "user_nickName") == "Player 4"));
		Assert.Equal(new[] { "21", "Rookie", "50" }, new[] { Text(profile, "user_rank"), Text(profile, "user_degree"), Field<UILabel[]>(profile, "soul")[0].text });
		Assert.Equal("water", Field<UISprite>(profile, "leaderAttributeSprite").spriteName);
		// Guest objects show because the viewer is not the profile's owner.
		Assert.True(Shown(profile, "guestObjects"));

		// The request result is reported in a message window, which Said checks by its text.
		profile.RequestFriend();
		Assert.True(RunUntil(() => Said("window: フレンド申請しました")));

		// Sending mail is expected to throw after asking for the mail prefab.
		Assert.ThrowsAny<Exception>(() => profile.OnSendMail());
		Assert.True(Asked("Prefabs/4_FriendItems/SendMailModal"));
		SendMailModal mail = Make<SendMailModal>("SendMailModal", room.modalParent);
		// The mail window is opened for user 4 by id and name, as the profile would.
		mail.SetActive(4, "Player 4");
		mail.labelMessage.text = "Hi";
		// The send button is reached by message name, and success shows the sent message.
		mail.SendMessage("OnSendButton");
		Assert.True(RunUntil(() => Said("window: メッセージを送信しました")));
	}

	// the room with only these items placed (id, item, x, z); floor and border furniture prefabs
	static RoomFurnitureBase[] Placed(RoomContext room, params int[][] items)
	{
		// One floor and one border prefab are made because placed items can be either kind.
		RoomFurnitureBase[] prefabs = { Furniture<RoomFurnitureFloor>("FurnitureFloor", room.transform), Furniture<RoomFurnitureBorder>("FurnitureBorder", room.transform) };
		foreach (RoomFurnitureBase prefab in prefabs) prefab.gameObject.SetActive(false);
		SetField(room.furnitureManager, "floorPrefab", prefabs[0]);
		SetField(room.furnitureManager, "borderPrefab", prefabs[1]);
		// The user's items are cleared so only the rows given here are in the room.
		RoomDataCache.user.item.Clear();
		foreach (int[] item in items)
		{
			// Each row becomes a placed item (is_placed 1) facing direction 0 at the given x and
			// z.
			RoomDataCache.user.item.Add(item[0], new UserRoomItemData(MiniJsonData.Deserialize("{\"user_room_item_id\":" + item[0] + ",\"room_item_id\":" + item[1]
				+ ",\"sub_item_id\":0,\"x\":" + item[2] + ",\"z\":" + item[3] + ",\"direction\":0,\"is_placed\":1}")));
		}
		// SetFurnitures builds furniture for every placed user item, cloning the prefabs set
		// above.
		room.furnitureManager.SetFurnitures(room);
		// Prefabs have no itemData and are filtered out; ordering by user item id makes index 0
		// the first row given when ids rise.
		return room.furnitureManager.GetComponentsInChildren<RoomFurnitureBase>().Where(f => f.itemData != null).OrderBy(f => f.itemData.user_room_item_id).ToArray();
	}

	/// <summary>
	/// The local position is taken as a Vector2, dropping z.
	/// </summary>
	static Vector2 At(RoomFurnitureBase furniture) { return furniture.transform.localPosition; }

	// floor furniture stands on its cells (on top of what is there), moves with what stands
	// on it, stays on the floor, turns, and goes back when the move is cancelled
	[Fact]
	public void FloorFurnitureIsPlacedStackedMovedAndTurnedOnTheGrid()
	{
		RoomContext room = Room();
		// Both items are placed at (1,1): the 2-wide table first, then the chair, which lands on
		// top of it.
		RoomFurnitureBase[] placed = Placed(room, new[] { 1, 102, 1, 1 }, new[] { 2, 101, 1, 1 });
		RoomFurnitureBase table = placed[0], chair = placed[1];
		// The table covers x 1 to 2 and z 1, its width of 2 along x.
		Assert.Equal((1, 2, 1, 1), (table.rect.left, table.rect.right, table.rect.top, table.rect.bottom));
		// The chair sits one level up, at cell height 1, because the table is under it.
		Assert.Equal(1, chair.cell.y);
		Assert.Equal(new Vector2(16f, 16f), At(table));
		Assert.Equal(new Vector2(0f, 48f), At(chair));
		// Cell (1,1) lists the table then the chair, bottom to top; the draw order follows, 0 then
		// 1.
		Assert.Equal(new[] { table, chair }, room.gridFloorManager.GetGrid(1, 1).contents);
		Assert.Equal((0, 1), (table.drawOrder, chair.drawOrder));

		table.StartMove();
		// Once moving, the table reports height 2.
		Assert.Equal(2, table.size.height);
		// Moving the table to (3,3) carries the chair with it, still one level up.
		table.Alignment(room.gridFloorManager.GetGrid(3, 3));
		Assert.Equal((3, 3, 1), (chair.cell.x, chair.cell.z, chair.cell.y));
		// The cells the table would cover are highlighted in the permit color while the place is
		// allowed.
		Assert.Equal(room.gridColor.permit, room.gridFloorManager.GetGrid(3, 4).highlight);
		// The cell passed is not always where the table ends: aligned to (3,5) its x becomes 4.
		table.Alignment(room.gridFloorManager.GetGrid(3, 5));
		Assert.Equal(4, table.cell.x);
		// Button 6 confirms the move; the table returns to its wait state after the placement is
		// handled.
		room.contentChaser.menu.Push(6);
		Assert.True(RunUntil(() => table.isStateWait));
		// The saved position is (4,3), and both table and chair now sit in cell (3,4), leaving
		// (1,1) empty.
		Assert.Equal((4, 3), (table.itemData.x, table.itemData.z));
		Assert.Equal(new[] { table, chair }, room.gridFloorManager.GetGrid(3, 4).contents);
		Assert.Empty(room.gridFloorManager.GetGrid(1, 1).contents);

		table.StartMove();
		// Button 5 turns the table: its 2-wide rect becomes 1 wide and 2 deep, x 4 to 4 and z 3 to
		// 4.
		room.contentChaser.menu.Push(5);
		Assert.Equal((4, 4, 3, 4), (table.rect.left, table.rect.right, table.rect.bottom, table.rect.top));
		// Button 4 cancels the move, restoring direction 0 and the rect x 4 to 5, and the table
		// waits again.
		room.contentChaser.menu.Push(4);
		Assert.Equal((0, 4, 5), (table.direction, table.rect.left, table.rect.right));
		Assert.True(table.isStateWait);
	}

	// border furniture stands against the wall it is moved along, and not where another stands
	[Fact]
	public void BorderFurnitureTurnsToItsWallAndIsRefusedWhereAnotherStands()
	{
		RoomContext room = Room();
		// Two shelves, 201, stand against the walls: one at (0,5), the other at (5,0).
		RoomFurnitureBase[] placed = Placed(room, new[] { 1, 201, 0, 5 }, new[] { 2, 201, 5, 0 });
		var shelf = (RoomFurnitureBorder)placed[0];
		var other = (RoomFurnitureBorder)placed[1];
		// The first shelf faces direction 0 with its wall rect from 0 to 1 and top 1.
		Assert.Equal((0, 0, 1, 1), (shelf.direction, shelf.wallRect.left, shelf.wallRect.right, shelf.wallRect.top));
		Assert.Equal((1, 5), (other.direction, other.cell.x));
		// DeploymentToWall returns the wall cells the rect covers; the shelf is in the first one.
		Assert.Contains(shelf, room.gridWallManager.DeploymentToWall(shelf.wallRect)[0].contents);

		shelf.StartMove();
		// Aligned to (3,5), the shelf turns to direction 1 and moves to x 5, onto the other wall.
		shelf.Alignment(room.gridFloorManager.GetGrid(3, 5));
		Assert.Equal((1, 5), (shelf.direction, shelf.cell.x));
		// Its wall rect starts at or beyond the room width, which puts it on that wall.
		Assert.True(shelf.wallRect.left >= room.roomSize.width);
		// The rf picture, index 1, is shown because the shelf turned.
		Assert.True(Field<List<SpriteRenderer>>(shelf, "rendererList")[1].enabled);
		// The place is allowed, so the NG icon is hidden and button 6 is enabled.
		Assert.False(room.furnitureManager.ngIcon.activeSelf);
		Assert.True(room.contentChaser.menu.items.Single(i => i.id == 6).enable);

		// At (0,5) the place is refused: the NG icon shows and button 6 is disabled.
		shelf.Alignment(room.gridFloorManager.GetGrid(0, 5));
		Assert.True(room.furnitureManager.ngIcon.activeSelf);
		Assert.False(room.contentChaser.menu.items.Single(i => i.id == 6).enable);
	}

	static Sprite Picture(string name, int width, int height)
	{
		// The sprite covers the whole texture with a centered pivot, and its name is what the
		// collider maker reads.
		Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	// a furniture picture's collider is made once per picture, then optimized and handed back
	[Fact]
	public void PictureCollidersAreMadeInTurnAsTriggers()
	{
		// A fresh scene without the room, since only the collider maker is used.
		TestScene.New();
		Sprite picture = Picture("lf_101", 8, 8);
		var made = new List<Collider2D>();
		SpriteRenderer[] renderers = { Make<SpriteRenderer>("a"), Make<SpriteRenderer>("b") };
		foreach (SpriteRenderer renderer in renderers)
		{
			renderer.sprite = picture;
			// Each renderer asks for a collider; the callback adds each made collider to the list.
			RoomFurnitureCreateCollider.instance.Generate(101, renderer, made.Add);
		}
		// Colliders are made over several frames, so the test runs at most 10 frames until both
		// are made.
		Assert.True(Engine.Run(() => made.Count == 2, 10));
		// They are made in the order asked, each on its own renderer's object.
		Assert.Equal(renderers.Select(r => r.gameObject), made.Select(c => c.gameObject));
		Assert.All(made, c => Assert.True(((PolygonCollider2D)c).isTrigger));
		// Each collider gets an optimizer with tolerance 3.0.
		Assert.Equal(3.0, made[0].GetComponent<Collider2DOptimization.PolygonColliderOptimizer>().tolerance);
		// The sprite is the same object afterwards, so making the collider left it in place.
		Assert.Same(picture, renderers[0].sprite);
	}

	// a pinch zooms past the scale limits by their margins, then the scale bounds back
	[Fact]
	public void PinchZoomIsHeldInItsMarginsAndBouncesBack()
	{
		TestScene.New();
		PinchInOutComponent pinch = Make<PinchInOutComponent>("room");
		// Private limits are set by reflection: maximum scale 2, margin 0.5, bounce speed 0.5.
		SetField(pinch, "MAX_SCALE", 2f);
		SetField(pinch, "MAX_SCALE_MARGIN", 0.5f);
		SetField(pinch, "BOUND_SPEED", 0.5f);
		// The two zooms run past the maximum and are held at MAX_SCALE plus MAX_SCALE_MARGIN, 2 +
		// 0.5 = 2.5.
		pinch.onZoom(false, 1.8f);
		pinch.onZoom(false, 1.9f);
		Assert.Equal(2.5f, pinch.scale);
		// One frame moves the scale halfway back toward the maximum: 2.5 + (2 − 2.5) × 0.5 = 2.25.
		Engine.Step();
		Assert.Equal(2.25f, pinch.transform.localScale.x);
		Assert.Equal(2.25f, pinch.transform.localScale.y);
	}

	// a picture scaled from its bottom stays standing where it stood, and is put back at the end
	[Fact]
	public void ScaledPictureKeepsItsBottomInPlace()
	{
		TestScene.New();
		PivotRepositionWithScale pivot = Make<PivotRepositionWithScale>("avatar");
		// A 100 by 200 pixel sprite at the default 100 pixels per unit is 2 units tall, 1 above
		// and below its center.
		pivot.gameObject.AddComponent<SpriteRenderer>().sprite = Picture("avatar", 100, 200);
		pivot.enabled = false;
		pivot.transform.localPosition = new Vector3(0f, 10f, 0f);
		// Begin with BOTTOM keeps the sprite's bottom where it stands: at y 10 it is 10 − 1 = 9.
		pivot.Begin(PivotRepositionWithScale.PIVOT.BOTTOM);
		pivot.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		// At half scale the sprite is 1 unit tall, so keeping the bottom at 9 puts the center at 9
		// + 0.5 = 9.5.
		Engine.Step();
		Assert.Equal(9.5f, pivot.transform.localPosition.y);
		// End puts the position back to the 10 it had before Begin.
		pivot.End();
		Assert.Equal(10f, pivot.transform.localPosition.y);
	}

	// a room atlas is cut by its layout; the room and avatar bundles are loaded (each avatar
	// bundle once) before their callbacks
	[Fact]
	public void AtlasIsCutByItsLayoutAndBundlesAreLoadedBeforeTheirCallbacks()
	{
		Anchor();
		Texture2D atlas = new Texture2D(64, 32);
		// The layout gives each sprite its x, y, width and height in the texture: lf_101 at x 0,
		// rf_101 at x 16, both 16 by 32.
		List<ImagePack.PackerInfo> layout = RoomMaker.LoadInfo(atlas, "{\"lf_101\":[0,0,16,32],\"rf_101\":[16,0,16,32]}");
		Sprite[] sprites;
		Texture2D packed;
		// Packing an already packed atlas returns the same texture and cuts one sprite per layout
		// entry.
		new RoomMaker().PackImage(layout, out packed, out sprites);
		Assert.Same(atlas, packed);
		Assert.Equal(new[] { "lf_101", "rf_101" }, sprites.Select(p => p.name));
		Assert.Equal(16f, sprites[1].rect.x);
		// An empty bundle yields no atlas layout, so the layout read from it is empty.
		Assert.Empty(RoomMaker.LoadInfo(atlas, RoomMaker.GetAtlasJson(new AssetBundle(), "101")));

		bool rooms = false;
		// Room and animation bundles load together; the callback runs once all are loaded.
		RoomAssetBundleCache.instance.LoadAssetBundle(new List<AssetBundleData> { new AssetBundleData(gameConfig.RoomAssetBundlePath, "101"), new AssetBundleData(gameConfig.NormalAnimationAssetBundlePath, "sit") }, () => rooms = true);
		Assert.True(RunUntil(() => rooms));
		// The empty bundle holds no sprite, so the lookup returns null.
		Assert.Null(RoomAssetBundleCache.instance.LoadSprite("101", "lf_101"));

		int avatars = 0;
		AssetBundleData hat = new AssetBundleData(gameConfig.AvatarAssetBundlePath, "301");
		// The first load of an avatar bundle completes over frames, so the test waits for the
		// callback.
		AvatarAssetBundleCache.instance.LoadAssetBundle(hat, () => avatars++);
		Assert.True(RunUntil(() => avatars == 1));
		// The second load of the same bundle calls back at once, with no frames run, because it is
		// already loaded.
		AvatarAssetBundleCache.instance.LoadAssetBundle(hat, () => avatars++);
		Assert.Equal(2, avatars);
	}

	static string AvatarItem(int id, string name, AvatarDefine.GROUP group, AvatarEditDefine.GENDER_TYPE gender, int category)
	{
		// Every avatar item costs 50 and has no limit; its category list is main category 1 plus
		// the given one.
		return "{\"avatar_item_id\":" + id + ",\"name\":\"" + name + "\",\"description\":\"A " + name + "\",\"group\":" + (int)group + ",\"gender_type\":" + (int)gender
			+ ",\"sale_price\":50,\"is_limit\":0,\"category_list\":[1," + category + "]}";
	}

	// the avatar editing of a male avatar wearing cap 302 and hair 305, who owns two hats 301, the
	// cap, the hair and a shirt that is for women
	static AvatarEditContext Avatar()
	{
		Anchor();
		gameConfig.endTutorialMode = true;
		// Avatar items and parts are written together, the four items built by AvatarItem.
		TestScene.WriteTable("MAST", "avatarItem,avatarParts", "{\"m_avatar_item\":[" + string.Join(",",
			AvatarItem(301, "Hat", AvatarDefine.GROUP.HAT, AvatarEditDefine.GENDER_TYPE.MIX, 11), AvatarItem(302, "Cap", AvatarDefine.GROUP.HAT, AvatarEditDefine.GENDER_TYPE.MALE, 11),
			AvatarItem(303, "Shirt", AvatarDefine.GROUP.TOPS, AvatarEditDefine.GENDER_TYPE.FEMALE, 12), AvatarItem(305, "Hair", AvatarDefine.GROUP.HAIR, AvatarEditDefine.GENDER_TYPE.MIX, 12)) + "]}");
		// The master is released first so earlier tests' avatar data does not remain.
		AvatarEditDataCache.mst.Release();
		AvatarEditDataCache.mst.DeSerializingCategoryJson(MiniJsonData.Deserialize("{\"category_list\":{\"1\":{\"category_id\":1,\"filter_index\":10,\"main_flag\":1}}}"));
		// The avatar's sex is 1; the closet's wearable list and the male cap follow from it.
		AvatarEditDataCache.user.DeSerializingAvatarJson(MiniJsonData.Deserialize("{\"1\":{\"user_avatar_id\":1,\"sex\":1}}"));
		// Five owned user items, ids 1 to 5, for 301, 301, 302, 303 and 305 in that order, so user
		// item 1 is a hat 301.
		AvatarEditDataCache.user.DeSerializingItemJson(MiniJsonData.Deserialize("[" + string.Join(",", new[] { 301, 301, 302, 303, 305 }.Select((id, i) =>
			"{\"user_avatar_item_id\":" + (i + 1) + ",\"user_avatar_id\":1,\"avatar_item_id\":" + id + ",\"item_type\":2}")) + "]"));
		// The counts match those items: two 301 and one of each other.
		AvatarEditDataCache.user.DeSerializingUserItemCountJson(MiniJsonData.Deserialize("{\"301\":2,\"302\":1,\"303\":1,\"305\":1}"));
		AvatarEditContext avatar = Make<AvatarEditContext>("AvatarEdit");
		// The model wears cap 302 and hair 305 before the closet opens, so those are the items it
		// starts from.
		avatar.avatar.modelRoot.SetPart(AvatarDefine.GROUP.HAT, new AvatarPackerInfo("302"));
		avatar.avatar.modelRoot.SetPart(AvatarDefine.GROUP.HAIR, new AvatarPackerInfo("305"));
		return avatar;
	}

	static AvatarClosetItemModal Closet(AvatarEditContext avatar)
	{
		AvatarClosetItemModal closet = Make<AvatarClosetItemModal>("AvatarClosetItemModal", avatar.modalParent);
		// Opening the closet throws after asking for the category tab prefab, but the item lists
		// are already filled.
		Assert.ThrowsAny<Exception>(() => closet.SetActive(avatar));
		Assert.True(Asked("Prefabs/AvatarEdit/AvatarEditCategoryTab"));
		return closet;
	}

	/// <summary>
	/// User items are keyed by their id as a string.
	/// </summary>
	static UserAvatarItemData Owned(int userItemId) { return AvatarEditDataCache.user.item[userItemId.ToString()]; }

	// the closet tries items on (one per group; hair cannot come off), counts the groups
	// changed on its save button, and saves the avatar's clothes
	[Fact]
	public void ClosetTriesItemsOnThenSavesTheAvatarsClothes()
	{
		AvatarEditContext avatar = Avatar();
		AvatarClosetItemModal closet = Closet(avatar);
		var wearable = Field<Dictionary<string, List<UserAvatarItemData>>>(closet, "avaiable_item");
		// 303 is missing because it is for women and the avatar is not; 301 holds both owned hats.
		Assert.Equal(new[] { "301", "302", "305" }, wearable.Keys);
		Assert.Equal(2, wearable["301"].Count);
		// The closet records the cap, 302, as what was worn before.
		Assert.Equal("302", closet.beforeClosetItemIdList[AvatarDefine.GROUP.HAT]);

		// Trying hat 301 replaces the cap and counts one changed group.
		closet.TryDress(Owned(1));
		Assert.Equal(301, avatar.avatar.drawParts[AvatarDefine.GROUP.HAT]);
		Assert.Equal("1", Text(closet, "batchNumLabel"));
		// Trying the same hat again takes it off, so the hat group is no longer drawn.
		closet.TryDress(Owned(1));
		Assert.False(avatar.avatar.drawParts.ContainsKey(AvatarDefine.GROUP.HAT));
		// Hair 305 gives NO_CHANGE because hair cannot come off.
		Assert.Equal(AvatarDefine.CHANGE_ITEM_STATUS.NO_CHANGE, closet.UpDataClosetSelectedItemData("305"));

		// The hat is tried again so the save has one change to store.
		closet.TryDress(Owned(1));
		closet.SendMessage("SaveDressChange");
		// The save button hides once the save answer arrives, so the test waits for that.
		Assert.True(RunUntil(() => !Shown(closet, "saveBtn")));
		Assert.Equal("301", avatar.avatar.modelRoot.GetPackerInfoList()[AvatarDefine.GROUP.HAT].partID);
		// After saving, the model's hat is 301 and the changed count is back to 0.
		Assert.Equal("0", Text(closet, "batchNumLabel"));
	}

	// an item's window, how many to sell (1 to the owned count), the sale, and its result
	[Fact]
	public void ClosetSellsAnItemAfterItsCountIsChosen()
	{
		AvatarEditContext avatar = Avatar();
		AvatarClosetItemModal closet = Closet(avatar);
		MstAvatarItemData hat = AvatarEditDataCache.mst.item[301];
		MstAvatarItemData tried = null;
		ClosetAvatarItemInformationModal info = Make<ClosetAvatarItemInformationModal>("info", avatar.modalParent);
		// The info window is given the hat and its owned count of 2; the last callback receives
		// the tried item.
		info.Init(avatar, hat, 2, m => { }, m => tried = m);
		Assert.Equal(new[] { "Hat", "A Hat", "2個", "50" }, new[] { Text(info, "itemNameLabel"), Text(info, "itemDetailLabel"), Text(info, "haveItemCountLabel"), Text(info, "itemSellPriceLabel") });
		info.ChangeDress();
		Assert.Same(hat, tried);

		int chosen = 0;
		AvatarClosetItemSellModal sell = Make<AvatarClosetItemSellModal>("sell", avatar.modalParent);
		sell.Init(avatar, hat, 2, (m, n) => chosen = n);
		// Three taps on plus stop at 2, the owned count, so the price is 2 × 50 = 100.
		for (int i = 0; i < 3; i++) sell.OnTapPlusSellCountBtn();
		Assert.Equal(new[] { "2", "100" }, new[] { Text(sell, "sellCountLabel"), Text(sell, "itemSellPriceLabel") });
		sell.OnTapSellItemBtn();
		Assert.Equal(2, chosen);

		// Showing the sale confirmation throws after asking for its prefab.
		Assert.ThrowsAny<Exception>(() => closet.ShowSellItemConfirm(hat, chosen));
		Assert.True(Asked("Prefabs/AvatarEdit/Modal/ModalClosetItemSellConfirm"));
		// The sale is started by message name, as the confirmation's button would.
		closet.SendMessage("SellClosetItem");
		Assert.True(RunUntil(() => Said("window: Hatを2個売却しました")));
		// Both hats are sold, so no count or user item for 301 is left.
		Assert.False(AvatarEditDataCache.user.count.ContainsKey(301));
		Assert.DoesNotContain(AvatarEditDataCache.user.item.Values, item => item.avatar_item_id == 301);
	}

	// the avatar purchase asks for the total of each currency, and buys only with enough of both
	[Theory]
	[InlineData(30, true)]
	[InlineData(19, false)]
	public void AvatarPurchaseNeedsTheTotalOfEachCurrency(int medal, bool bought)
	{
		AvatarEditContext avatar = Avatar();
		UserData.soundoll = 300;
		UserData.medal = medal;
		// Builds one shop entry whose sale price is half its price; the last argument sets when
		// the sale ends.
		Func<int, int, int, string, AvatarEditItemShopDataBase> item = (id, currency, price, saleEnd) => new AvatarEditItemShopData(MiniJsonData.Deserialize("{\"avatar_shop_item_id\":" + id
			+ ",\"item_id\":" + id + ",\"consume_category_id\":" + currency + ",\"consume_item_id\":0,\"price\":" + price + ",\"sale_price\":" + (price / 2) + ",\"start_date\":\"2000-01-01 00:00:00\","
			+ "\"end_date\":\"2099-01-01 00:00:00\",\"is_new\":0,\"sale_start\":\"2000-01-01 00:00:00\",\"sale_end\":\"" + saleEnd + "\",\"purchase_cap_ids\":\"\"}"));
		// 301 costs 600 in currency 4 with its sale still on, so 300; 302 costs 20 in currency 5
		// with its sale over, so its full 20.
		var items = new List<AvatarEditItemShopDataBase> { item(301, 4, 600, "2099-01-01 00:00:00"), item(302, 5, 20, "2000-01-02 00:00:00") };
		int[] paid = null;
		AvatarChangeConfirmModal confirm = Make<AvatarChangeConfirmModal>("confirm", avatar.modalParent);
		confirm.Init(avatar, items, (mel, coin) => paid = new[] { mel, coin }, null);
		// The totals shown are 300 soundoll and 20 of the other currency, 300 of which the user
		// has.
		Assert.Equal(new[] { "300", "20" }, new[] { Text(confirm, "needSoundollCountLabel"), Text(confirm, "needMelodisianCountLabel") });
		// With 30 medals both totals are met and the callback gets them; with 19 the yes button
		// throws after asking for the short-purchase error.
		if (bought) confirm.OnTapYes();
		else Assert.ThrowsAny<Exception>(() => confirm.OnTapYes());
		Assert.Equal(bought ? new[] { 20, 300 } : null, paid);
		Assert.Equal(!bought, Asked("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal"));
	}

	// the newest message window's OK
	static void Ok()
	{
		// A frame lets the newest message window appear before its OK is pressed.
		Engine.Step();
		// Presses OK on the first message controller found under the main anchor.
		ObjectManager.Instance.MainAnchor.GetComponentInChildren<message_Controller>().onPushOK();
	}

	// a room opened in the tutorial mode (step 401) tells about itself, points at the shop, whose
	// new, sale and limited tabs are left out, and turns off the buttons it does not allow; a tab, a
	// purchase, then the storage, effects and visit windows lead to its end, which goes home. After the
	// tutorial (999) none of it shows.
	[Theory]
	[InlineData(401, new[] { 1, 5, 9 })]
	[InlineData(999, new[] { 1, 2, 3, 4, 5, 9 })]
	public void TutorialLeadsTheRoomFromTheShopToItsEnd(int step, int[] tabs)
	{
		// Step 401 runs the tutorial; 999 is after it, when none of it shows.
		bool tutorial = step == 401;
		try
		{
			RoomContext room = Room(() =>
			{
				// The held prefabs let the tutorial's messages, mask, result window and tutorial
				// window be made without throwing.
				Hold<message_Controller>(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL);
				Hold<TutorialMaskController>("Prefabs/Tutorial/TutorialMask");
				Hold<RoomShopResultModal>("Prefabs/Room/Modal/Shop/RoomShopResultModal");
				Hold<RoomTutorialModal>("Prefabs/Room/Modal/RoomTutorialModal");
				// Panel_Home is held so going home at the tutorial's end can be made and counted.
				Resources.Held[scene_Controller.PATH_PANELS + "Panel_Home"] = new GameObject("Panel_Home");
				// The tutorial step is stored where the scene controller reads it; setVersionEnd
				// makes it read now.
				PlayerPrefs.SetInt(scene_Controller.TUTORIAL_KEY, step);
				ObjectManager.Instance.sceneCon.SendMessage("setVersionEnd");
			});
			// A button is pointed at when the tutorial mask holds a clone of it.
			Func<string, bool> pointed = button => room.tutorial.GetComponentInChildren<TutorialMaskController>()?.transform.Find(button + "(Clone)") != null;
			Assert.Equal(tutorial, Said("window: 今日からここがあなたのお部屋です"));
			if (tutorial) Ok();
			Assert.Equal(tutorial, pointed("btnShop"));
			BoxCollider button = Make<BoxCollider>("visit");
			// In the tutorial the button's collider is turned off; after it the call leaves it
			// enabled.
			room.tutorial.DisableButton(new[] { button.gameObject });
			Assert.Equal(!tutorial, button.enabled);

			RoomShopItemModal shop = Shop(room);
			// In the tutorial the new, sale and limited tabs, 2, 3 and 4, are left out.
			Assert.Equal(tabs, Field<RoomModalCategoryTab>(shop, "categoryTab").GetCategoryTab().Keys);
			Assert.Equal(tutorial, Asked("Prefabs/Tutorial/TutorialMask"));
			// Choosing a tab removes the mask after one frame.
			shop.OnTabBtn(1);
			Engine.Step();
			Assert.Null(room.tutorial.GetComponentInChildren<TutorialMaskController>());
			// Buying chair 101 into storage opens the result window, as in the tutorial's flow.
			room.selecter.OnPurchaseBtn(true, ShopItem(shop, 101));
			Assert.True(RunUntil(() => room.modalParent.GetComponentInChildren<RoomShopResultModal>() != null));
			// Closing the result window moves the tutorial on to the storage message.
			room.modalParent.GetComponentInChildren<RoomShopResultModal>().OnCloas();
			Assert.Equal(tutorial, Said("window: 購入した家具や配置していない家具を"));
			Assert.Equal(tutorial, pointed("btnStorage"));
			// After the tutorial nothing further shows, so the test ends here.
			if (!tutorial) return;

			Ok();
			Assert.True(Said("window: 希に、特殊な効果が発生する家具があります"));
			Ok();
			RoomTutorialModal visit = room.modalParent.GetComponentInChildren<RoomTutorialModal>();
			Assert.Equal("訪問について", Text(visit, "txtTitle"));
			Assert.True(pointed("btnVisit") && pointed("btnRandomVisit"));
			visit.HideModal();
			// Going home at the tutorial's end asks for Panel_Home, two times in all.
			Assert.Equal(2, TimesAsked(scene_Controller.PATH_PANELS + "Panel_Home"));
		}
		finally
		{
			// Both are reset even on failure so later tests do not start in tutorial mode or with
			// held prefabs.
			gameConfig.endTutorialMode = true;
			Resources.Held.Clear();
		}
	}

	// the factory event's recipes, rewards and materials, and their update
	[Fact]
	public void FactoryDataReadsItsRecipesRewardsAndMaterialsThenTheirUpdate()
	{
		// The factory data reads two recipes, a next reward of 500, two materials and a completion
		// state of 3 of 10 with one reward.
		FactoryData factory = new FactoryData(MiniJsonData.Deserialize("{\"factory_item_list\":{\"1\":{\"factory_item_id\":11},\"2\":{\"factory_item_id\":12}},"
			+ "\"next_point_gift\":{\"item_type\":4,\"item_id\":0,\"item_count\":500},\"user_material_list\":{\"1\":{},\"2\":{}},"
			+ "\"comp_data\":{\"comp_state\":1,\"user_total_count\":3,\"target_total_count\":10,\"comp_reward_list\":{\"1\":{}}}}"));
		Assert.Equal(new[] { 11, 12 }, factory.recipeHash.Keys);
		Assert.Equal(500, factory.eventRewardData.reward.giftItemCount);
		Assert.Equal((3, 10, 1), (factory.completeReward.user_total_count, factory.completeReward.target_total_count, factory.completeReward.itemList.Count));
		Assert.Equal(2, factory.userMaterialList.Count);

		// The update names recipes 11 and 13, one material, a point gift and a next reward of
		// 1000, without completion data.
		factory.Update(MiniJsonData.Deserialize("{\"factory_item_list\":{\"1\":{\"factory_item_id\":11},\"3\":{\"factory_item_id\":13}},\"user_material_list\":{\"1\":{}},"
			+ "\"point_data\":{\"point_gift\":[{\"item_type\":10,\"item_id\":7,\"item_count\":10,\"card_info\":{\"card_id\":7}}],\"next_point_gift\":{\"item_type\":4,\"item_id\":0,\"item_count\":1000}}}"));
		// The recipes stay 11 and 12: the update does not change them.
		Assert.Equal(new[] { 11, 12 }, factory.recipeHash.Keys);
		// The point gift becomes the list of rewards received, here one of 10 with card 7.
		Assert.Equal(new[] { 10 }, factory.getEventRewardList.Select(r => r.giftItemCount));
		Assert.Equal(7, factory.getEventRewardList[0].giftCard.myCard.card_id);
		Assert.Equal(1000, factory.eventRewardData.reward.giftItemCount);
		// Materials are replaced by the update's one, and with no completion data the count stays
		// 3.
		Assert.Single(factory.userMaterialList);
		Assert.Equal(3, factory.completeReward.user_total_count);
	}
}
