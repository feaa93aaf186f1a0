/*
 * Drives the band, member, card and archive screens of the main scene against the shared test
 * server. It checks what each screen shows, what it asks the server for and which prefabs it
 * loads. Most tests begin with Scene, then build a screen with Make, wire the parts it needs by
 * hand and push its buttons with SendMessage. Many calls are expected to throw; the assert after
 * such a call checks which prefab path was asked for before it threw. All tests sit in the server
 * collection, so xUnit runs them one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The band, member, card and archive screens against the stand-in server.
[Collection("server")]
public class BandTests
{
	/// <summary>
	/// The fixture is taken only so that xUnit starts the shared server for this class; it is not
	/// kept.
	/// </summary>
	public BandTests(ServerFixture server) { }

	// the main scene without its boot, the user's data and the bands from the server
	static void Scene(bool withBands = true)
	{
		Anchor();
		UserData.soundoll = 1000;
		BandData.CreateBandList();
		DeckData.deckList = new List<DeckInfo>();
		// items starts false and is set by the item list callback. bands starts true when no bands
		// are wanted, so the wait below then ends on the items alone.
		bool items = false, bands = !withBands;
		new GameObject("items").AddComponent<scene_Controller_GetItemList>().getItemList(() => items = true);
		// The master object is given the receiver's object, and the band list it gets fills
		// BandData.bandList.
		if (withBands) new GameObject("00_DatMaster").AddComponent<scene_Controller_MasterDat>().get_chara_list(Make<Receiver>("bands").gameObject);
		// The test fails here if RunUntil gives up before the items, and the bands when asked for,
		// are in.
		Assert.True(RunUntil(() => items && (bands || BandData.bandList.Count > 0)));
	}

	// the member picture of a member detail
	static void Picture(band_MakeCharaDetail detail)
	{
		// The picture component gets a UITexture child as t_sprite, so the detail has something to
		// draw the member into.
		detail.chara_sprite.gameObject.AddComponent<quest_MakeCharaSprite>().t_sprite = Make<UITexture>("tween", detail.chara_sprite).transform;
	}

	/// <summary>
	/// First throws when the user holds no item with that id, so a wrong id fails the test where it
	/// is used.
	/// </summary>
	static ItemInfo Item(int id) { return UserData.itemList.First(i => i.id == id); }

	[Fact]
	public void BandMenuGetsTheBandsAndMembersThenShowsABand()
	{
		Scene(false);
		BandController menu = new GameObject("02_PanelBand").AddComponent<BandController>();
		// the master object is a prefab: made here, it gets the bands and tells the menu
		Assert.ThrowsAny<Exception>(() => menu.setActive());
		Assert.True(Asked("Prefabs/D_ConnectObjects/00_DatMaster"));
		new GameObject("00_DatMaster").AddComponent<scene_Controller_MasterDat>().get_chara_list(menu.gameObject);
		// Once the bands arrive, the menu loads its top panel, and the wait ends on that request.
		Assert.True(RunUntil(() => Asked("Prefabs/2_BandItems/121_BandTop")));
		Assert.Same(menu, ObjectManager.Instance.BandRoot);
		// All four members come back here, 301 included, though the member select below leaves it
		// out.
		Assert.Equal(new[] { 101, 102, 201, 301 }, menu.GetAllCharaArray().Select(c => c.id));
		Assert.Equal(new[] { 1, 2, 3 }, BandData.bandIDs);
		// A member keeps the id of the band it is listed under.
		Assert.Equal(1, BandData.bandList[1].charaList[101].band_id);

		BandDetail detail = Make<BandDetail>("123_BandDetail");
		detail.SetActive(BandData.bandList[1]);
		// Band 1's name, tension and soul labels, in that order.
		Assert.Equal(new[] { "Sunny Bell", "1200", "900" }, new[] { detail.bandNameLabel.text, detail.tensionValueLabel.text, detail.soulValueLabel.text });
		Assert.False(detail.bandParentObject.activeSelf);

		int pushed = 0;
		BandIcon icon = Make<BandIcon>("BandIcon");
		// Given a null info, the icon still shows band 2's name, and it hands the id to the push
		// callback.
		icon.SetActive(null, 2, id => pushed = id);
		Assert.Equal("Night Owl", icon.labelBandName.text);
		// The sprite's button message sends a tap to OnPush, which the next line calls directly.
		Assert.Equal("OnPush", icon.spriteBandIcon.GetComponent<UIButtonMessage>().functionName);
		icon.OnPush();
		Assert.Equal(2, pushed);
	}

	// the power-up screen as it is after its member and materials were chosen (no material slots shown)
	static band_Controller_enchantDetail PowerUp(params int[] materials)
	{
		new GameObject("00_SendBandInfo").AddComponent<band_SendBandInfomation>();
		band_Controller_enchantDetail detail = Make<band_Controller_enchantDetail>("221_Panel_enchantDetail", new GameObject("02_PanelMumon").transform);
		detail.maxnum = 0;
		detail.label_panel.AddComponent<common_AlphaTo>();
		Picture(detail.CharaDetail);
		// Member 101 of band 1 is powered up with the given item ids, each looked up in the user's
		// item list.
		detail.setActive(BandData.bandList[1].charaList[101], materials.Select(Item).ToArray());
		return detail;
	}

	[Fact]
	public void PowerUpPaysForItsMaterialsAndUsesThemUp()
	{
		Scene();
		band_Controller_enchantDetail detail = PowerUp(21);
		// One item 21 gives 150 experience and costs 200 soundoll.
		Assert.Equal(new[] { "150", "200" }, new[] { detail.label_getExp.text, detail.label_needSoundol.text });

		detail.SendMessage("onPushDecide");
		Assert.True(RunUntil(() => Asked("Prefabs/2_BandItems/223_Panel_enchantResult")));
		// The balance is the 1000 set by Scene, less the 200 shown above.
		Assert.Equal(800, UserData.soundoll);
		// Item 21 drops by one, from the two copies that the material list shows.
		Assert.Equal(1, Item(21).item_cnt);
	}

	[Theory]
	[InlineData(1000, "強化素材が選択されていません")]
	[InlineData(100, "サウンドルが足りません")]
	public void PowerUpIsRefusedWithoutMaterialOrSoundoll(int soundoll, string message)
	{
		Scene();
		// The no-material case passes no items. The soundoll case passes item 21 and then lowers
		// the balance to 100, below the 200 cost.
		band_Controller_enchantDetail detail = PowerUp(message.Contains("素材") ? new int[0] : new[] { 21 });
		UserData.soundoll = soundoll;
		// The refused push throws, and Said checks the window text; the balance must stay as set.
		Assert.ThrowsAny<Exception>(() => detail.SendMessage("onPushDecide"));
		Assert.True(Said("window: " + message));
		Assert.Equal(soundoll, UserData.soundoll);
	}

	[Fact]
	public void MaterialListShowsEachCopyAndRefusesAnEvolutionOnlyScore()
	{
		Scene();
		const string button = "Prefabs/2_BandItems/button_sozaiList";
		common_MakeListButton_List prefab = Make<common_MakeListButton_List>("button_sozaiList");
		new GameObject("CheckIcon").transform.parent = prefab.transform;
		Make<UILabel>("label_cnt", prefab.transform);
		// The list button prefab is held under its path so that the list can build its buttons.
		// finally removes it so that no later test gets it.
		Resources.Held[button] = prefab.gameObject;
		try
		{
			band_Controller_enchantMatList list = Make<band_Controller_enchantMatList>("222_Panel_enchantList");
			list.t_grid.parent = Make<UIPanel>("panel").transform;
			list.tab_buttons.AddComponent<common_Controller_ElementTab>().tabs = new UISprite[0];
			list.setActive(BandData.bandList[1].charaList[101]);
			// true takes inactive buttons in as well.
			var buttons = list.t_grid.GetComponentsInChildren<common_MakeListButton_List>(true);
			// the pick's two copies and the score's one
			Assert.Equal(new[] { 21, 21, 101 }, buttons.Select(b => b.itemID));
			// Score 101 is refused with a window instead of being picked.
			UpToMissingPrefab(buttons[2].onPushButton);
			Assert.True(Said("window: 進化専用アイテムなので、強化に使用出来ません。"));
			buttons[0].onPushButton();
			// The first slot takes item 21, and the second stays empty with id 0.
			Assert.Equal(new[] { 21, 0 }, list.items.Take(2).Select(i => i.id));
		}
		finally { Resources.Held.Remove(button); }
	}

	/// <summary>
	/// sortId picks both the button and the handler by index into the six handler names below;
	/// index 3 is not tested.
	/// </summary>
	[Theory]
	[InlineData(0, new[] { 101, 102, 201 })]
	[InlineData(1, new[] { 101, 102, 201 })]
	[InlineData(2, new[] { 102, 101, 201 })]
	[InlineData(4, new[] { 201, 102, 101 })]
	[InlineData(5, new[] { 102, 101, 201 })]
	public void MemberSelectSortsTheMembersOfReleasedBands(int sortId, int[] ids)
	{
		Scene();
		band_Controller_charaSelect select = Make<band_Controller_charaSelect>("201_BandSelect");
		band_Controller_SortModal sort = Make<band_Controller_SortModal>("SortModal", select.transform);
		// Six buttons, each the parent of a Label child that the sort colours yellow when it is
		// chosen.
		sort.t_sortButtons = Enumerable.Range(0, 6).Select(i => Make<UILabel>("Label", new GameObject("sort" + i).transform).transform.parent).ToArray();
		sort.setActive(0, select.gameObject);
		sort.SendMessage(new[] { "onPushSortID", "onPushSortRare", "onPushSortLevel", "onPushSortAtt", "onPushSortDef", "onPushSortHp" }[sortId]);
		Assert.Equal(Color.yellow, sort.t_sortButtons[sortId].Find("Label").GetComponent<UILabel>().color);
		// 301 is never listed, since its band is not open; getDispCharas gives the other three in
		// the chosen order.
		Assert.Equal(ids, select.getDispCharas(sortId).Select(c => c.id));
	}

	// the member select of a power-up or an evolution shows that one's tutorial, until it is seen
	[Theory]
	[InlineData("onPushPowerup", "T_ENCH", "TutorialModal_Enchant")]
	[InlineData("onPushEvolution", "T_EVLV", "TutorialModal_Evolv")]
	public void MemberSelectShowsItsOwnTutorialFirst(string button, string seen, string tutorial)
	{
		Scene();
		// 0 marks that tutorial as not yet seen, so the select must show it first.
		PlayerPrefs.SetInt(seen, 0);
		band_Controller band = Make<band_Controller>("02_PanelMumon");
		// The select and wait-window prefabs are held so that the push gets as far as asking for
		// the tutorial.
		Hold<band_Controller_charaSelect>("Prefabs/2_BandItems/201_BandSelect").DragPanelObj.AddComponent<UIPanel>();
		Hold<message_Controller_Modal_Loading>("Prefabs/C_CommonItems/modal/ModalWaitTime");
		UpToMissingPrefab(() => band.SendMessage(button));
		Assert.True(Asked("Prefabs/TutrialItems/" + tutorial));
	}

	[Fact]
	public void EvolvingAMemberSendsItAndGetsTheBadgesBeforeItsScene()
	{
		Scene();
		new GameObject("00_SendBandInfo").AddComponent<band_SendBandInfomation>();
		band_Controller_evolvDetail evolve = Make<band_Controller_evolvDetail>("231_Panel_evolvDetail", new GameObject("02_PanelMumon").transform);
		Picture(evolve.charaDetail);
		// the member's next look comes from a master object prefab
		Assert.ThrowsAny<Exception>(() => evolve.setActive(BandData.bandList[1].charaList[101]));
		Assert.True(Asked("Prefabs/D_ConnectObjects/00_DatMaster"));
		// the header's back button goes back to the member select
		Assert.ThrowsAny<Exception>(() => ObjectManager.Instance.sceneCon.onPushHeaderBack());
		Assert.True(Asked("Prefabs/2_BandItems/201_BandSelect"));

		// Decide sends the evolution, and the wait ends when the result panel is asked for.
		evolve.SendMessage("OnPushDecide");
		Assert.True(RunUntil(() => Asked("Prefabs/2_BandItems/232_Panel_evolvResult")));
		// The badge data has been fetched on the way to the result.
		Assert.True(BadgeData.present);
	}

	[Fact]
	public void BandEvolutionNeedsTheMaxLevelAndItsItems()
	{
		Scene();
		BandEvolvController evolve = Make<BandEvolvController>("21_EvolutionTop");
		// One need label for each evolution score id in the config.
		evolve.needItemNeeds = gameConfig.CONST_EVOLV_SCORE.Select(id => Make<BandEvolvNeedNum>("need" + id)).ToArray();
		// Empty arrays leave the screen nothing of these to fill.
		evolve.buttonWidget = new UIWidget[0];
		evolve.t_evolvEffectItems = new Transform[0];
		// A short display time lets the evolution scene end within the waits below.
		evolve.dispEvolution.dispTime = 0.1f;
		evolve.SetActive(BandData.bandList[1]);
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_getItemLiust")));
		// The band after evolving: max level 20, soul 950, and tension 1500 shown with a thousands
		// comma.
		Assert.Equal(new[] { "20", "950", "1,500" }, new[] { evolve.afterCharaMaxLevel.text, evolve.afterCharaSoul.text, evolve.afterCharaTension.text });
		// what the item list object tells when the items are in: score 101 is had, 102 is short
		evolve.SendMessage("EndGetItem");
		// Had and needed for each score: 101 has 1 of 1, 102 has 0 of 2, and the third needs none.
		Assert.Equal(new[] { "1/1", "0/2", "0/0" }, evolve.needItemNeeds.Select(n => n.numLabel.text));
		Assert.ThrowsAny<Exception>(() => evolve.OnPushEvolution());
		Assert.True(Said("window: 進化に必要なアイテムが足りません"));

		// Two of score 102 cover the 0/2 shortfall, so the next push goes through.
		UserData.itemList = UserData.itemList.Append(new ItemInfo { id = 102, item_cnt = 2 }).ToArray();
		evolve.SendMessage("EndGetItem");
		evolve.OnPushEvolution();
		// The band moves to step 2 and restarts at level 1, with a cap of 20 and play style 2.
		Assert.True(RunUntil(() => BandData.bandList[1].evolvStep == 2));
		Assert.Equal((1, 20, 2), (BandData.bandList[1].level, BandData.bandList[1].maxLevel, BandData.bandList[1].playStyle));
		// after its scene the screen shows the evolved band, at level 1 of 20
		Assert.True(RunUntil(() => !evolve.dispEvolution.gameObject.activeSelf));
		// Level 1 is below the new max of 20, so a further evolution is refused.
		Assert.ThrowsAny<Exception>(() => evolve.OnPushEvolution());
		Assert.True(Said("window: 進化するにはレベルをMAXにする必要があります"));
	}

	[Fact]
	public void SellingItemsGivesSoundollThenGetsTheItemsAgain()
	{
		Scene(false);
		band_Controller_ItemSell list = Make<band_Controller_ItemSell>("241_ItemSelect");
		list.t_grid.parent = Make<UIPanel>("panel").transform;
		band_Controller_SellModal modal = Make<band_Controller_SellModal>("242_ItemSell_Modal");
		// The blank third ItemInfo is not counted: 2 items are shown, worth 350 in all.
		modal.setActive(new[] { Item(21), Item(101), new ItemInfo() }, list.gameObject);
		Assert.Equal(new[] { "2", "350" }, new[] { modal.buyItemNum.text, modal.buyItemSoundoll.text });
		Assert.True(modal.rare_check.activeSelf);

		modal.onPushOKButton();
		Assert.True(RunUntil(() => Said("window: アイテムを売却しました。")));
		// 12600 is not 1000 + 350, so the balance after the sale is not a local sum.
		Assert.Equal(12600, UserData.soundoll);
		// With the local list emptied, the count checked below can only come from fetching the
		// items again.
		UserData.itemList = new ItemInfo[0];
		// the message window's OK
		modal.recvOK_Message();
		Assert.True(RunUntil(() => Asked("Prefabs/2_BandItems/button_sozaiList")));
		Assert.Equal(2, Item(21).item_cnt);
	}

	[Fact]
	public void ArchivesCountTheMembersAndDarkenCardsNeverHad()
	{
		Scene(false);
		archive_Controller charas = Make<archive_Controller>("C1_Archive");
		// Kind 1 opens the member archive, whose title is checked next.
		charas.setActive(1, charas.gameObject);
		Assert.Equal("ミューモン図鑑", charas.header_title);
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_DatMaster")));
		// Four members are counted, band 3's included.
		Assert.Equal(4, masterInfo.max_chara_num);
		// a member of a band not opened yet comes from the archive, as had
		CharaInfo had = Field<Dictionary<int, CharaInfo>>(charas, "archive_charaList")[301];
		Assert.Equal(("Yui", true), (had.name, had.open_flg));

		Assert.ThrowsAny<Exception>(() => Make<ArchiveController>("13_Archive").setActive());
		Assert.True(Asked("Prefabs/13_Archive/13_ShowDeckList"));
		ArchiveShowCardList cards = CardList<ArchiveShowCardList>();
		cards.setActive();
		// The wait ends once the grid holds three cards.
		Assert.True(RunUntil(() => cards.uiGridObj.childCount == 3));
		// In grid order the first card is drawn white, and the two never had are drawn black.
		Assert.Equal(new[] { Color.white, Color.black, Color.black }, Shown(cards).Select(o => o.GetComponentInChildren<UIWidget>().color));
	}

	// a card list whose card prefab is a list item with its card
	static T CardList<T>() where T : BromideControllerList
	{
		T list = Make<T>("13_ShowDeckList");
		list.setPrefab = Make<BromideMakeListItem>("cardPrefab").gameObject;
		return list;
	}

	static IEnumerable<GameObject> Shown(BromideControllerList list)
	{
		// Sorts the children top row first, then left to right. For example, (x 100, y 0) keys to
		// 100 and (x 0, y -200) keys to 200000. x only breaks ties within a row while rows are far
		// enough apart.
		return list.uiGridObj.Cast<Transform>().OrderBy(t => -t.localPosition.y * 1000 + t.localPosition.x).Select(t => t.gameObject);
	}

	static IEnumerable<int> ShownIds(BromideControllerList list)
	{
		return Shown(list).Select(o => o.GetComponent<BromideMakeListItem>().card.myCard.card_id);
	}

	// a card list screen of the card menu: its sort and filter modals apply to it
	public class CardListScreen : BromideControllerList
	{
		/// <summary>
		/// filterList gets an empty list when no filter has been set, so a sort made before any
		/// filter still has one.
		/// </summary>
		public void Sort(CARD_SORT_TYPE type) { filterList = filterList ?? new List<CARD_FILTER_TYPE>(); SortCardList(type); }
		/// <summary>
		/// The list keeps the filters it is given; cards that fail them are dimmed, not removed, as
		/// the test's alpha check shows.
		/// </summary>
		public void Filter(List<CARD_FILTER_TYPE> filters) { filterList = filters; filterCardList(filters); }
	}

	[Theory]
	[InlineData(new[] { CARD_FILTER_TYPE.SOUL_RED }, new[] { 11 })]
	[InlineData(new[] { CARD_FILTER_TYPE.SKILL_ACTIVE, CARD_FILTER_TYPE.SKILL_SCORE_UP }, new[] { 11 })]
	[InlineData(new[] { CARD_FILTER_TYPE.SKILL_PASSIVE, CARD_FILTER_TYPE.SKILL_OTHER }, new[] { 12 })]
	[InlineData(new[] { CARD_FILTER_TYPE.SOUL_BLUE, CARD_FILTER_TYPE.SOUL_GREEN }, new[] { 12, 13 })]
	public void CardListSortsAndFiltersTheUsersCards(CARD_FILTER_TYPE[] filters, int[] kept)
	{
		Scene(false);
		CardListScreen list = CardList<CardListScreen>();
		// With every argument null, the list shows the user's three cards.
		list.setActive(null, null, null, null);
		Assert.True(RunUntil(() => list.uiGridObj.childCount == 3));
		// Default order is 13, 12, 11.
		Assert.Equal(new[] { 13, 12, 11 }, ShownIds(list));

		BromideSortModal sort = Make<BromideSortModal>(BromideSortModal.PREFAB_NAME);
		sort._onSortButton = list.Sort;
		sort.setActive();
		GameObject rare = new GameObject("rare");
		rare.AddComponent<CardSortButton>().sortType = CARD_SORT_TYPE.RARE;
		// The button object carries the sort type that the modal reads.
		sort.SendMessage("OnSortButton", rare);
		// One engine step lets the new order land before it is read.
		Engine.Step();
		Assert.Equal(new[] { 11, 12, 13 }, ShownIds(list));

		BromideFilterModal filter = Make<BromideFilterModal>(BromideSortModal.PREFAB_FILTER_NAME);
		filter.buttonList = filters.Select(f => Make<CardFilterButton>(f.ToString())).ToList();
		// Each button gets a black background, which must turn blue when its filter is added.
		filter.buttonList.ForEach(b => b.background = Make<UISprite>("bg", b.transform));
		filter.buttonList.ForEach(b => b.background.spriteName = "middle_simple_black");
		filter.setActive(null);
		filter._onFilterButton = list.Filter;
		for (int i = 0; i < filters.Length; i++)
		{
			filter.buttonList[i].filterType = filters[i];
			filter.SendMessage("OnAddFilterButton", filter.buttonList[i].gameObject);
		}
		Assert.All(filter.buttonList, b => Assert.Equal("middle_simple_blue", b.background.spriteName));
		filter.SendMessage("OnFilterButton", filter.gameObject);
		Engine.Step();
		// Only cards at full alpha count as kept, sorted by id; for example, SOUL_BLUE with
		// SOUL_GREEN keeps 12 and 13.
		Assert.Equal(kept, Shown(list).Where(o => o.GetComponentInChildren<UIWidget>().alpha == 1f).Select(o => o.GetComponent<BromideMakeListItem>().card.myCard.card_id).OrderBy(id => id));
	}

	[Fact]
	public void CardEnhanceScenePullsInTheMaterialsThenFinishes()
	{
		Scene(false);
		BromideEnchantStage stage = Make<BromideEnchantStage>(BromideEnchantStage.PREFAB_NAME);
		stage.prefabMaterialCard = Make<BromideMakeCardOne>("material").gameObject;
		stage.objectTargetCard.AddComponent<BromideMakeCardOne>();
		stage.particleEffect = new[] { Make<ParticleSystem>("particle") };
		CardInfo target = new CardInfo { seq_id = 1, level = 3 }, before = new CardInfo { seq_id = 1, level = 2 };
		CardInfo[] result = null;
		// The material with seq_id 0 gets no card, so three materials give two children.
		stage.setActive(target, before, new List<CardInfo> { new CardInfo { seq_id = 2 }, new CardInfo(), new CardInfo { seq_id = 3 } }, (t, b) => result = new[] { t, b });
		Assert.Equal(2, stage.parentMaterial.transform.childCount);

		// Waits up to 300 for the success effect to show.
		Assert.True(Engine.Run(() => stage.enchantSuccessEffect.activeSelf, 300));
		Assert.True(stage.particleEffect[0].isPlaying);
		// By then every material card is hidden.
		Assert.All(stage.parentMaterial.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
		stage.SendMessage("OnExitButton");
		// Exit hands back the target and the before card, in that order.
		Assert.Equal(new[] { target, before }, result);
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3, true)]
	public void CardEnhanceResultShowsTheCardAgainOnlyWhenItLevelledUp(int newLevel, bool detail)
	{
		Scene(false);
		EnchantController4_EnchantEffect effect = Make<EnchantController4_EnchantEffect>(EnchantController4_EnchantEffect.PREFAB_NAME);
		EnchantController4_ExpModal exp = effect.enchantExpModal.AddComponent<EnchantController4_ExpModal>();
		Wire(exp, 0);
		// A short display time lets the gauge finish within the wait.
		exp.dispTime = 0.1f;
		CardInfo card = new CardInfo { level = newLevel, exp = 200, growth_type = 1 };
		CardInfo back = null;
		effect.setActive(card, new CardInfo { level = 2 }, c => back = c);
		// The wait ends on either outcome: the callback with the card, or a request for the card
		// detail.
		Assert.True(RunUntil(() => back != null || Asked("Prefabs/C_CommonItems/C3_BromideDetail")));
		// Staying at level 2 leaves the gauge half full, and reaching level 3 fills it.
		Assert.Equal(newLevel == 2 ? 0.5f : 1f, exp.gauge.localScale.x);
		// After a level-up the detail opens and the callback is never called.
		Assert.Equal(detail ? null : card, back);
	}

	[Fact]
	public void DeckSoulBonusCountsTheStagesBandAndItsSkills()
	{
		scene_Controller scene = Anchor().GetComponent<scene_Controller>();
		string deck = "{\"deck_id\":1," +
			"\"card_1\":{\"card_id\":11,\"band_id\":1,\"attribute\":1,\"red_soul\":1000,\"leader_skill\":{\"name\":\"Lead\",\"effect\":[{\"skill_type\":15,\"act_power_rational\":0.1},{\"skill_type\":19,\"act_power_rational\":0.1}]}}," +
			"\"card_2\":{\"card_id\":12,\"band_id\":1,\"attribute\":2,\"blue_soul\":500,\"normal_skill\":{\"name\":\"Boost\",\"effect\":[{\"skill_type\":74,\"act_power_rational\":0.05}]}}," +
			"\"card_3\":{\"card_id\":13,\"band_id\":2,\"attribute\":3,\"green_soul\":800}}";
		DeckInfo info = new DeckInfo();
		// Dict turns the JSON into the dictionary that setDeckData reads.
		info.setDeckData(Dict(deck));
		StageInfoBase stage = new StageInfoBase { band_id = 1 };
		// 0.65 is the multiplier used in the three checks below.
		Assert.Equal(0.65f, info.GetBbbAddValue(), 3);
		// The stage is band 1, so cards 1 and 2 count and card 3, of band 2, does not.
		Assert.Equal((1000 + 500) * 0.65f, info.GetSoulBBB(stage), 1);
		// true raises each counted soul: 1000 to 1100 and 500 to 550.
		Assert.Equal((1100 + 550) * 0.65f, info.GetSoulBBB(stage, 0, true), 1);
		// 2 keeps only card 2's 500.
		Assert.Equal(500 * 0.65f, info.GetSoulBBB(stage, 2), 1);

		// skill pop-ups: the leader's passive skill and each card's active skill, none over an open modal
		var rows = new Dictionary<int, PartDetailCellInCellArg>();
		info.SetSkillListMyDeck(rows, SkillInfo.SKILL_TYPE.PASSIVE);
		info.SetSkillListSupport(rows, new SupportInfo { leaderCard = new CardInfo(), isFriend = true }, SkillInfo.SKILL_TYPE.PASSIVE);
		// Row 1 holds the leader skill's name above a dash row.
		Assert.Equal(new[] { "Lead", "------------" }, new[] { rows[1].topRowCellArg.textMain, rows[1].underRowCellArg.textMain });
		// There are two rows in all after both calls.
		Assert.Equal(2, rows.Count);
		scene.modalCount = 1;
		// With one modal open, no pop-up is asked for.
		info.ViewActiveSkillPopupModal(null, scene);
		Assert.False(Asked("Prefabs/C_CommonItems/modal/PopupModal/PopupModal"));
		scene.modalCount = 0;
		// With none open, the pop-up prefab is asked for, and the call throws.
		Assert.ThrowsAny<Exception>(() => info.ViewActiveSkillPopupModal(null, scene));
		Assert.True(Asked("Prefabs/C_CommonItems/modal/PopupModal/PopupModal"));
	}

	[Fact]
	public void BestConditionMarksItsAttributesBandsAndCountsDown()
	{
		Scene();
		DateTime limit = DateTime.Now.AddHours(1);
		// The limit is an hour ahead, and attr_id 2 picks the attribute on best condition.
		BandData.SetBestConditionData(new Dictionary<string, object> { { "band_bonus_time", new Dictionary<string, object> { { "time_limit", limit.ToString("yyyy-MM-dd HH:mm:ss") }, { "attr_id", 2 } } } });
		// Only band 2 is marked.
		Assert.Equal(new[] { false, true, false }, BandData.bandIDs.Select(id => BandData.bandList[id].isBestCondition));
		BandData.set_BandSpotListInfo(new Dictionary<string, object> { { "band_list", new Dictionary<string, object> { { "2", new Dictionary<string, object> { { "band_id", 2 }, { "tour_spot_id", 7 } } } } } });
		// Spot 7 maps to band 2 alone.
		Assert.Equal(new[] { 2 }, BandData.getBandDataBySpot(7).Keys);

		BestConditionViewer viewer = Make<BestConditionViewer>("BestCondition");
		viewer.SetActive(BandData.timeBestConditionLimit, 2);
		Assert.Equal("青属性バンド\n絶好調中！", viewer.lblInfoText.text);
		// The background takes the colour that the config sets for attribute 2.
		Assert.Equal(gameConfig.COLOR_WATER_ATTRIBUTE, viewer.spriteBg.color);
		// With the limit an hour ahead, the countdown already shows less than an hour when it is
		// read.
		Assert.StartsWith("00:59:", viewer.lblCountDown.text);

		string over = null;
		// A limit already past calls the callback with the end message, and that message also
		// replaces the info label.
		viewer.SetActive(DateTime.Now.AddSeconds(-1), 2, text => over = text);
		Assert.Equal("青属性バンドの絶好調時間が終了しました。", over);
		Assert.Equal(over, viewer.lblInfoText.text);
	}
}
