using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The gacha reveals, the shop and its purchases against the stand-in server. The stores answer every
// purchase unpaid.
[Collection("server")]
public class ShopTests
{
	/// <summary>
	/// Taking the fixture places these tests with the running server; nothing is kept, since the
	/// game's requests reach it through the process-wide proxy.
	/// </summary>
	public ShopTests(ServerFixture server) { }

	// the main scene without its boot, with a header and a footer
	static scene_Controller Scene()
	{
		scene_Controller scene = Anchor().GetComponent<scene_Controller>();
		scene.footerMenu = new GameObject("footer");
		scene.tourHeader = new GameObject("tourHeader");
		// UserData is static and outlives a test, so every value a shop test depends on is set
		// again here: 50 medals, 25 of 30 hearts, a friend limit of 30, and no heart expansion
		// running.
		UserData.medal = 50;
		UserData.stamina = 25;
		UserData.stamina_max = 30;
		UserData.FriendMax = 30;
		UserData.stamina_Expand_date = string.Empty;
		return scene;
	}

	/// <summary>
	/// newFlg is what makes the single pull show its new icon at full scale.
	/// </summary>
	static GetCardInfo Card(int id, int rare, bool isNew = false)
	{
		GetCardInfo card = new GetCardInfo { newFlg = isNew };
		card.myCard.card_id = id;
		card.myCard.rare = rare;
		return card;
	}

	[Fact]
	public void GachaDropListAndTokenComeFromTheServer()
	{
		Scene();
		GachaInfo gacha = new GachaInfo { id = 7 };
		GachaRenewalDropInfo drops = null;
		GachaInfo dropsOf = null;
		// The callback hands back both the drop list and the gacha it was asked for, so
		// Assert.Same can check the answer is paired with the request.
		new GameObject("drop").AddComponent<GetGachaRenewalDropInfo>().Begin((d, g) => { drops = d; dropsOf = g; }, gacha);
		bool token = false;
		SendGachaToken sender = new GameObject("token").AddComponent<SendGachaToken>();
		sender.GetToken(serverConfig.home_dir + serverConfig.gch_setGachaToken, () => token = true);
		Assert.True(RunUntil(() => drops != null && token));
		Assert.Same(gacha, dropsOf);
		Assert.True(Said("gacha/getNewGachaDropList"));
		// One more frame lets the token sender destroy itself; Unity's == null is true for a
		// destroyed object.
		Engine.Step();
		Assert.True(sender == null);
	}

	[Fact]
	public void NormalGachaSinglePullSkipsToItsCardAndEndsOnOK()
	{
		Scene();
		NormalGachaAnimationManager gacha = Make<NormalGachaAnimationManager>("NormalGacha");
		gacha.PrepareGachaSingle(Card(1, 5, true), new Texture2D(4, 4));
		bool finished = false;
		// With true as the second argument, a single frame is enough to reach the end state
		// checked below: the card shown, its animation ended and the button reading OK.
		gacha.StartAnimation(() => finished = true, true);
		Engine.Step();

		Assert.True(Field<GameObject>(gacha, "objGachaSingle").activeSelf);
		Assert.True(Field<GameObject>(gacha, "objLoopShineGachaSingle").activeSelf);
		Assert.Equal(Vector3.one, Field<Transform>(gacha, "trNewIcon").localScale);
		Assert.True(Field<GachaAnimatorController>(gacha, "gachaAnimatorController") == null);
		Assert.True(Field<SuperGachaCardAnimationUnit>(gacha, "singleGachaCardAnimationUnit").isAnimEnd);
		Assert.Equal("OK", Field<UILabel>(gacha, "lblBtn").text);
		// The OK push is what calls the finish callback.
		gacha.OnPush();
		Assert.True(finished);
	}

	[Fact]
	public void NormalGachaTenPullGetsEachCardPictureBeforeItsCards()
	{
		Scene();
		NormalGachaAnimationManager gacha = Make<NormalGachaAnimationManager>("NormalGacha");
		List<GetCardInfo> cards = new List<GetCardInfo> { Card(1, 3), Card(2, 5) };
		// the cards are prefabs, asked for once both pictures are in
		gacha.PrepareGachaTen(cards, null);
		Assert.True(Field<GameObject>(gacha, "objCameraFlash").activeSelf);
		Assert.True(RunUntil(() => Asked("Prefabs/3_GachaItems/Renewal/SuperGacha/SuperGachaCardAnimationUnit")));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void SuperGachaBranchesSkipsAndShowsItsBonusItemsBeforeItEnds(int bonusItems)
	{
		scene_Controller scene = Scene();
		SuperGachaAnimator gacha = Make<SuperGachaAnimator>("SuperGacha");
		var item = new Dictionary<string, object> { { "card_id", 1L }, { "card_name", "Card A" }, { "item_type", 18L }, { "item_id", 5L }, { "item_name", "Sofa" }, { "item_num", 1L } };
		// Repeat puts the same item in the list bonusItems times, so the list is either empty or
		// holds one item.
		List<SuperGachaResultGetItemData> items = Enumerable.Repeat(new SuperGachaResultGetItemData(item), bonusItems).ToList();
		// first branch "function", fairy on, a single card
		gacha.Prepare(1, new[] { 2, 2 }, items, Card(1, 5), new Texture2D(4, 4));
		GameObject[] branches = Field<GameObject[]>(gacha, "arrObjPhase2");
		// With 1 as the first argument, the second branch object is the one shown.
		Assert.True(branches[1].activeSelf && !branches[0].activeSelf);
		Assert.True(Field<GameObject>(gacha, "objFairy").activeSelf);
		bool finished = false;
		gacha.StartAnimation(() => finished = true);
		// The footer and tour header stay hidden while the reveal runs and come back only when it
		// ends.
		Assert.False(scene.footerMenu.activeSelf || scene.tourHeader.activeSelf);

		// SendMessage calls the skip handler by name, as the button would.
		gacha.SendMessage("OnPushSkip");
		GameObject[] phases = Field<GameObject[]>(gacha, "arrObjPhaseParent");
		// After the skip only the fourth phase is active, the result.
		Assert.Equal(new[] { false, false, false, true }, phases.Take(4).Select(p => p.activeSelf));
		Assert.Equal("OK", Field<UILabel>(gacha, "lblBtn").text);
		// With no bonus items, OK ends the reveal and brings the menu back.
		if (bonusItems == 0)
		{
			gacha.OnPush();
			Assert.True(finished && scene.footerMenu.activeSelf && scene.tourHeader.activeSelf);
			return;
		}
		// With a bonus item, OK opens the item modal instead, and the finish callback is not yet
		// called.
		Assert.ThrowsAny<Exception>(() => gacha.OnPush());
		Assert.True(Asked("Prefabs/3_GachaItems/Renewal/SuperGacha/SuperGachaResultGetItemModal"));
		SuperGachaResultGetItemUnit unit = Make<SuperGachaResultGetItemUnit>("SuperGachaResultGetItemUnit");
		unit.Init(items[0]);
		// The unit's label is the item's card_name followed by a fixed suffix.
		Assert.Equal("Card Aの付属インテリアアイテム", Field<UILabel>(unit, "lblCardName").text);
		Assert.True(Field<GameObject>(unit, "objRootRoomItem").activeSelf);
		Assert.False(finished);
	}

	[Fact]
	public void LoveGachaCutInHidesTheMenuUntilItEndsAndItsMeterPulses()
	{
		scene_Controller scene = Scene();
		LoveGachaAnimator love = Make<LoveGachaAnimator>("LoveGacha");
		Texture2D picture = new Texture2D(8, 8);
		bool finished = false;
		love.SetActive(picture, () => finished = true);
		Assert.Same(picture, Field<UITexture>(love, "bromideBaseTexture").mainTexture);
		Assert.False(scene.footerMenu.activeSelf || scene.tourHeader.activeSelf);
		love.SetTriggerScreenSchott();
		love.SetTriggerFinishAnimation();
		// The triggers only take effect as frames run, so the test waits for the screen-shot flag
		// to be set.
		Assert.True(RunUntil(() => Field<bool>(love, "screenSchottFlag")));
		love.AnimationWaitEnd();
		Engine.Step();
		// AnimationWaitEnd and one frame later, the finish callback has run, the menu is back and
		// the animator has destroyed itself.
		Assert.True(finished && scene.footerMenu.activeSelf && scene.tourHeader.activeSelf);
		Assert.True(love == null);

		// one heart: after a frame's wait it grows and fades each frame, and after two frames starts again
		LoveGachaMeter meter = Make<LoveGachaMeter>("LoveMeter");
		Field<GameObject>(meter, "loveObject").AddComponent<MeshRenderer>().materials = new[] { new Material((Shader)null) };
		LoveMeterAnimation heart = new LoveMeterAnimation();
		UITexture texture = Make<UITexture>("heart");
		SetField(heart, "texture", texture);
		SetField(meter, "loveMeterAnimation", new[] { heart });
		// One grow step adds 0.5 to the scale and takes 0.25 off the alpha of the white colour.
		foreach (var (name, value) in new (string, object)[] { ("addScaleAll", 0.5f), ("addAlphaAll", 0.25f), ("limitTimeAll", 2), ("waitTimeAll", 1), ("colorAll", Color.white) })
			SetField(meter, name, value);
		// Three frames in, the heart stands at scale 1 + 0.5 = 1.5 and alpha 1 − 0.25 = 0.75; the
		// fourth frame starts it again at scale 1.
		Engine.Run(3);
		Assert.Equal(1.5f, texture.transform.localScale.x);
		Assert.Equal(0.75f, texture.color.a);
		Engine.Step();
		Assert.Equal(1f, texture.transform.localScale.x);
	}

	[Fact]
	public void ShopMenuShowsItsBannerWhichOpensTheHappyBags()
	{
		Scene();
		// The stored banner is cleared first, and the banner is then expected to come from
		// Index/getVariousImageAll.
		SceneBannerData.SetSceneBanner(null);
		ShopMenu shop = Make<ShopMenu>("ShopMenu");
		shop.SetActive(false, false, false, null, null);
		UITexture banner = shop.bannerTexture;
		Assert.True(RunUntil(() => banner.mainTexture != null));
		Assert.True(banner.gameObject.activeSelf);
		Assert.True(Said("Index/getVariousImageAll"));
		// Pushing the banner opens the happy bag modal.
		Assert.ThrowsAny<Exception>(() => shop.SendMessage("OnPushBanner"));
		Assert.True(Asked("Prefabs/3_ShopItems/HappyBag/HappyBagModal"));
	}

	[Theory]
	[InlineData("PurchaseStatusSpecialProduct", "Prefabs/3_ShopItems/HappyBag/HappyBagModal")]
	[InlineData(BuySpecialProduct.Key_HALFWAY_PURCHASE_PRODUCT_IDS, "Prefabs/3_ShopItems/HappyBag/HappyBagModal")]
	[InlineData("PurchaseStatus", "Prefabs/C_CommonItems/modal/31_MagicStone")]
	[InlineData(BuyMelodycyan.PURCHASE_RECEIPT, "Prefabs/C_CommonItems/modal/31_MagicStone")]
	public void ShopMenuOpensThePurchaseLeftHalfWay(string key, string modal)
	{
		Scene();
		// A PurchaseStatus key holds the buy state as an int, the halfway keys hold a product and
		// receipt as a string. Leftovers from special products lead to the happy bag modal, and
		// leftovers from stones lead to the stone modal.
		if (key.StartsWith("PurchaseStatus")) PlayerPrefs.SetInt(key, (int)BuyItemBase.BUY_STATE.SEND_RECEIPT);
		else PlayerPrefs.SetString(key, "1:receipt");
		ShopMenu shop = Make<ShopMenu>("ShopMenu");
		Assert.ThrowsAny<Exception>(() => shop.SetActive(false, false, false, null, null));
		Assert.True(Asked(modal));
	}

	[Theory]
	[InlineData(30, "Prefabs/3_ShopItems/302_0HeartAlreadyMaxModal")]
	[InlineData(10, "Prefabs/3_ShopItems/302_1HeartCureModal")]
	public void ShopMenuHeartButtonCuresOnlyHeartsNotFull(int stamina, string modal)
	{
		Scene();
		// Scene() sets the heart maximum to 30, so 30 hearts are already full and get the "already
		// max" modal, while 10 get the cure modal.
		UserData.stamina = stamina;
		ShopMenu shop = Make<ShopMenu>("ShopMenu");
		Assert.ThrowsAny<Exception>(() => shop.SendMessage("OnPushStamina"));
		Assert.True(Asked(modal));
	}

	[Fact]
	public void HappyBagListAndOneBagAreRead()
	{
		Scene();
		Dictionary<int, HappyBagInfo> list = null, one = null;
		new GameObject("list").AddComponent<GetHappyBagData>().SetActive(l => list = l);
		new GameObject("one").AddComponent<GetHappyBagData>().GetHappyBagOne(new List<int> { 1 }, l => one = l);
		Assert.True(RunUntil(() => list != null && one != null));
		Assert.Equal(new[] { 1, 2 }, list.Keys);
		Assert.Equal(new[] { 12, -1 }, new[] { list[2].purchase_id, list[2].buy_limit });
		Assert.Equal("Spring bag", one[1].happy_bag_name);
	}

	[Theory]
	[InlineData(false, 1, true)]
	[InlineData(false, -1, false)]
	[InlineData(true, 1, false)]
	public void HappyBagOverItsLimitCannotBeBoughtButCanBeRestored(bool restore, int limit, bool refused)
	{
		Scene();
		CreateHappyBagItemOne item = Make<CreateHappyBagItemOne>("HappyBagItem");
		HappyBagInfo chosen = null;
		// The three cases are a limit of 1 with no purchases, which is refused; a limit of −1,
		// which is accepted; and a limit of 1 with restoreFlg set, which is accepted.
		item.SetActive(new HappyBagInfo { happy_bag_id = 3, buy_limit = limit, buy_count = 0, restoreFlg = restore }, bag => chosen = bag, null);
		// The object's name carries the bag id padded to four digits, so id 3 gives
		// HappyBagItem0003.
		Assert.Equal("HappyBagItem0003", item.name);
		if (refused) Assert.ThrowsAny<Exception>(() => item.SendMessage("SelectHappyBag"));
		else item.SendMessage("SelectHappyBag");
		// A refused bag shows the window and never reaches the callback, so chosen stays null.
		Assert.Equal(refused, Said("window: 制限回数を超えているため購入できません。"));
		Assert.Equal(refused, chosen == null);
	}

	// the store products of the master data: a stone and two happy bags
	const string PURCHASE_ITEMS = "{\"m_purchase_item\":[{\"purchase_id\":1,\"product_id\":\"stone_010\",\"purchase_type\":0,\"money\":120},{\"purchase_id\":11,\"product_id\":\"happybag_001\",\"purchase_type\":1,\"money\":980},{\"purchase_id\":12,\"product_id\":\"happybag_002\",\"purchase_type\":1,\"money\":3000}]}";

	// the happy bag modal with its bags and the store products; the bag buttons are prefabs
	static CreateHappyBagModal HappyBags()
	{
		Scene();
		// The product table is written before the modal reads the master data, which is where the
		// bag products come from.
		TestScene.WriteTable("MAST", "purchaseItem", PURCHASE_ITEMS);
		CreateHappyBagModal modal = Make<CreateHappyBagModal>("HappyBagModal");
		modal.SetActive(() => { });
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_DatMaster")));
		// The 00_DatMaster prefab is only asked for, so a master object is added by hand; its
		// GetPurchaseItemMaster answers the modal and goes on to the bag button prefab.
		Assert.ThrowsAny<Exception>(() => new GameObject("00_DatMaster").AddComponent<scene_Controller_MasterDat>().GetPurchaseItemMaster(modal.gameObject));
		Assert.True(Asked("Prefabs/3_ShopItems/HappyBagItem"));
		// the store is asked under a window, a prefab too
		Assert.ThrowsAny<Exception>(() => modal.OnPushBuyHappyBagButton(new HappyBagInfo { purchase_id = 12 }));
		return modal;
	}

	[Fact]
	public void HappyBagPurchaseComesBackUnpaidAndIsReportedAsFailed()
	{
		CreateHappyBagModal modal = HappyBags();
		// Only rows with purchase_type 1 are special products: happybag_001 and happybag_002 are
		// joined with a comma, and stone_010 is left out.
		Assert.Equal("happybag_001,happybag_002", PlayerPrefs.GetString(BuySpecialProduct.PURCHASE_PRODUCT_IDS));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(BuySpecialProduct.Key_HALFWAY_PURCHASE_PRODUCT_IDS));

		string error = null;
		bool paid = false;
		// The Android store answers the purchase unpaid, so only the failure callback runs, with
		// "unpaid".
		modal.GetComponentInChildren<PurchaseAndroid>().PurchaseItem(new ProductInfo("happybag_002", "2"), () => { }, (p, r, s) => paid = true, (p, e) => error = e);
		Assert.False(paid);
		Assert.Equal("unpaid", error);
		// The failure ends in a window, a purchaseCancel request to the server, and the purchase
		// status back at 0.
		modal.EndAppStoreFail();
		Assert.True(RunUntil(() => Said("window: 購入できませんでした。")));
		Assert.True(Said("Shop/purchaseCancel"));
		Assert.Equal(0, PlayerPrefs.GetInt(BuySpecialProduct.Key_PurchaseStatus));
	}

	[Fact]
	public void AStoreReceiptGoesToTheServerWhichGivesTheBag()
	{
		CreateHappyBagModal modal = HappyBags();
		UserData.medal = 10;
		// The product is marked as left halfway before the receipt arrives, so the test can check
		// that a successful send clears the mark.
		PlayerPrefs.SetString(BuySpecialProduct.Key_HALFWAY_PURCHASE_PRODUCT_IDS, "happybag_002");
		modal.GetReceipt(new ProductInfo("happybag_002", "2"), "receipt", "signature");
		// The SEND_RECEIPT state is saved at once, before the server answers, so a run that stops
		// here can be taken up again by the shop menu.
		Assert.Equal((int)BuyItemBase.BUY_STATE.SEND_RECEIPT, PlayerPrefs.GetInt(BuySpecialProduct.Key_PurchaseStatus));
		Assert.True(RunUntil(() => Said("purchase: receipt accepted")));
		Assert.True(Said("Shop/purchaseItemAndroid"));
		// The medal count comes from the server's answer: 10 before, 50 after.
		Assert.Equal(50, UserData.medal);
		Assert.Equal(0, PlayerPrefs.GetInt(BuySpecialProduct.Key_PurchaseStatus));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(BuySpecialProduct.Key_HALFWAY_PURCHASE_PRODUCT_IDS));
	}

	[Fact]
	public void StonePurchaseThroughTheIOSStoreFailsAndIsReported()
	{
		Scene();
		TestScene.WriteTable("MAST", "purchaseItem", PURCHASE_ITEMS);
		StoneModal stones = Make<StoneModal>("31_MagicStone");
		// Opening the stone modal asks for the master data prefab and throws.
		Assert.ThrowsAny<Exception>(() => stones.SetActive(null, null, null));
		Assert.True(Asked("Prefabs/D_ConnectObjects/00_DatMaster"));
		// the stone buttons are prefabs: the first stone is known when its button is asked for
		Assert.ThrowsAny<Exception>(() => new GameObject("00_DatMaster").AddComponent<scene_Controller_MasterDat>().GetPurchaseItemMaster(stones.gameObject));
		Assert.True(Asked("Prefabs/3_ShopItems/StoneItem"));
		stones.SendMessage("OnPushStoneItem", new GameObject("1"));
		// The iOS store fails the purchase; the failure is logged, cancelled on the server and
		// reported in a window, and no receipt or purchase status is left behind.
		Assert.True(RunUntil(() => Said("window: 購入できませんでした。")));
		Assert.True(Said("purchase: EndAppStoreFail") && Said("index/purchaseCancel"));
		Assert.Equal(0, PlayerPrefs.GetInt(BuyMelodycyan.Key_PurchaseStatus));
		Assert.False(BuyMelodycyan.CheckReceiptSaved());
	}

	[Fact]
	public void HeartLimitExpansionIsBoughtWithMedals()
	{
		Scene();
		// The expansion looks for an object with this name, so one is set up before the expansion
		// is made.
		new GameObject("00_UpShop").AddComponent<scene_Controller_ShopUpdate>();
		shop_Controller_StaminaExpand expand = Make<shop_Controller_StaminaExpand>("302_StaminaExpand");
		// A collider is added so the test can see the button locked during the request and
		// unlocked after.
		BoxCollider button = expand.cmn_purchase.buyButton.AddComponent<BoxCollider>();
		expand.setActive();
		// The label shows the medals left after paying: 50 − 5 = 45.
		Assert.Equal("45", expand.cmn_purchase.label_after.text);
		expand.onPushStaminaButton();
		Assert.False(button.enabled);
		Assert.True(RunUntil(() => Said("window: ハート 上限が拡張されました")));
		Assert.True(button.enabled);
		// After the server answers, medals are 45 and the heart maximum has gone from 30 to 40.
		Assert.Equal(new[] { 45, 40 }, new[] { UserData.medal, UserData.stamina_max });
		Assert.Equal("2099-01-01 00:00:00", UserData.stamina_Expand_date);
	}

	[Theory]
	[InlineData(4, "", "メロディシアンが足りません。")]
	[InlineData(50, "2099-01-01 00:00:00", "すでにハート上限アップ状態です")]
	public void HeartLimitExpansionNeedsFiveMedalsAndNoneRunning(int medal, string until, string message)
	{
		Scene();
		UserData.medal = medal;
		UserData.stamina_Expand_date = until;
		shop_Controller_StaminaExpand expand = Make<shop_Controller_StaminaExpand>("302_StaminaExpand");
		Assert.ThrowsAny<Exception>(() => expand.onPushStaminaButton());
		Assert.True(Said("window: " + message));
		Assert.False(Said("user/expandStaminaMax"));
	}

	[Fact]
	public void FriendLimitExpansionAndShopRows()
	{
		Scene();
		FriendSpreadExpand friends = Make<FriendSpreadExpand>("303_FriendSpreadModal");
		friends.SetActive();
		// The labels show the friend limit before and after one expansion: 30 and 35.
		Assert.Equal(new[] { "30", "35" }, new[] { friends.shopBtnProc.label_before.text, friends.shopBtnProc.label_after.text });
		friends.shopBtnProc.SendMessage("OnPushBuyButton");
		Assert.True(RunUntil(() => Said("window: フレンド上限数が35人に増えました")));
		Assert.Equal(new[] { "35", "40" }, new[] { friends.shopBtnProc.label_before.text, friends.shopBtnProc.label_after.text });
		// One expansion costs one medal: 50 − 1 = 49.
		Assert.Equal(49, UserData.medal);

		Receiver receiver = new GameObject("shop").AddComponent<Receiver>();
		shop_MakeShopItem row = Make<shop_MakeShopItem>("row");
		row.item_num2 = " medals";
		row.sale_text = "SALE";
		ShopItemInfo item = new ShopItemInfo { shop_name = "Drum stick", price = 10, sale_flg = true, sale_price = 8 };
		row.setActive(12, item, receiver.gameObject);
		// On sale, the price shown is sale_price followed by item_num2, so 8 + " medals"; the row
		// name pads the index to five digits, so 12 gives shopItem00012.
		Assert.Equal(new[] { "shopItem00012", "Drum stick", "8 medals", "SALE" }, new[] { row.name, row.item_Name.text, row.item_NeedNum.text, row.buy_text.text });
		Assert.Equal(Color.red, row.buy_text.color);
		row.onPushBuy();
		// Buying hands the row's own ShopItemInfo to the object given in setActive.
		Assert.Same(item, receiver.last);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SongPurchaseBonusIsNotClaimedWhenTheDeviceHasNoSong(bool android)
	{
		Scene();
		Receiver receiver = new GameObject("shop").AddComponent<Receiver>();
		ShopMusicInfo[] songs = { new ShopMusicInfo { id = 101, title = "First Song", key_title = "First Song", key_artist = "Sunny Bell", key_album = "Debut", key_track_num = "1" } };
		// Each platform's check runs the same songs and reports musicCheckEnd to the receiver, and
		// in neither case is the bonus requested.
		if (android) Make<scene_CheckAndroidRecords>("check").setActive(songs, receiver.gameObject);
		else Make<scene_CheckiTunes>("check").setActive(songs, receiver.gameObject);
		Assert.True(RunUntil(() => receiver.got.Contains("musicCheckEnd")));
		Assert.False(Said("music/receiveShopIncentive"));
	}

	[Fact]
	public void CarrierPagesOpenTheirShopsAndTheFundSettlementTextIsShown()
	{
		Scene();
		foreach (string page in new[] { "GoCarrierPageDocomo", "GoCarrierPageAu", "GoCarrierPageSoftbank" })
		{
			GoCarrierPage carrier = Make<GoCarrierPage>("CarrierPage");
			carrier.SetActive();
			carrier.SendMessage(page);
		}
		// Each of the three carrier pages opens a different https address.
		Assert.Equal(3, Application.OpenedURLs.Distinct().Count(u => u.StartsWith("https://")));
		Engine.Step();
		// One frame later every carrier page has been destroyed.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<GoCarrierPage>());

		FundSettlementInfo fund = Make<FundSettlementInfo>("FundSettlement");
		fund.SetDescriptionText("Payments follow the fund settlement act.");
		Assert.Equal("Payments follow the fund settlement act.", Field<UILabel>(fund, "descriptionText").text);
	}
}
