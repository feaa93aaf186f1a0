/*
 * Drives the quest and tour screens one flow at a time against the server fixture. Each test
 * starts a fresh scene through Anchor, builds screens with Make or holds them with Hold, then
 * checks which prefabs were asked for, which server paths were called and what labels show. Flows
 * that stop at a prefab that is not held run inside UpToMissingPrefab, and the test then calls the
 * next step by hand, such as getExtraStage after quest entry. Server answers arrive later, so each
 * test waits with RunUntil on a visible result before it asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// Quest and tour screens against the stand-in server.
[Collection("server")]
public class TourTests
{
	/// <summary>
	/// The fixture is taken only so xUnit shares the "server" collection's fixture with this class;
	/// the instance is not kept.
	/// </summary>
	public TourTests(ServerFixture server) { }

	/// <summary>
	/// Hides TestScene.Anchor, so every test here also gets the band list made by CreateBandList
	/// before it adds bands of its own.
	/// </summary>
	static GameObject Anchor()
	{
		GameObject anchor = TestScene.Anchor();
		BandData.CreateBandList();
		return anchor;
	}

	/// <summary>
	/// Adds a band in the dictionary shape setBandOne reads. Its two members take ids from the band
	/// id, so band 2 gets characters 21 and 22. open sets both open_idx and open_flg, which lets a
	/// closed band show as locked.
	/// </summary>
	static void AddBand(int id, bool open)
	{
		BandInfo band = new BandInfo();
		List<object> charas = new List<object> { new Dictionary<string, object> { { "chara_id", id * 10 + 1 } }, new Dictionary<string, object> { { "chara_id", id * 10 + 2 } } };
		band.setBandOne(new Dictionary<string, object> { { "band_id", id }, { "band_name", "Band " + id }, { "attr_id", 1 }, { "profile", "Profile " + id }, { "tension", 900 }, { "open_idx", open ? 1 : 0 }, { "open_flg", open ? 1 : 0 }, { "chara_list", charas } });
		BandData.addBandList(band);
	}

	// ---------------------------------------------------------------
	// Quest entry and its modals
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(0, 5, "Prefabs/1_QuestItems/101_BandSelect")]
	[InlineData(1, 5, "Prefabs/1_QuestItems/102_QuestSelect")]
	[InlineData(2, 5, "Prefabs/1_QuestItems/103_StageSelect")]
	[InlineData(0, 500, "Prefabs/1_QuestItems/ItemCheckModal")]
	public void QuestEntryChecksTheItemBoxGetsTheExtraStagesThenOpensItsPage(int entry, int items, string page)
	{
		// Items 500 against a box of 100 make the box full. Entries 0, 1 and 2 pick the setActive
		// overloads with no ids, a band id, and a band and quest id.
		Anchor();
		UserData.itemMaxCnt = 100;
		UserData.itemList = new[] { new ItemInfo { id = 1, item_cnt = items } };
		quest_Controller quest = Make<quest_Controller>();
		// Entry runs until the first prefab it cannot make: the extra stage connector when the box
		// has room, and the page itself when it is full.
		UpToMissingPrefab(() =>
		{
			if (entry == 0) quest.setActive();
			else if (entry == 1) quest.setActive(1);
			else quest.setActive(1, 11);
		});
		// With a full box the item check modal opens before any server call, so the extra stage
		// connector is never asked for.
		if (items > UserData.itemMaxCnt)
		{
			Assert.True(Asked(page));
			Assert.False(Asked("Prefabs/D_ConnectObjects/00_GetExtraStage"));
			return;
		}
		Assert.True(Asked("Prefabs/D_ConnectObjects/00_GetExtraStage"));
		// The connector is made by hand in place of its prefab and handed the quest object, so its
		// answer goes back to the quest controller, which then asks for the page.
		new GameObject("extra").AddComponent<scene_Controller_GetExtraStage>().getExtraStage(quest.gameObject);
		Assert.True(RunUntil(() => Asked(page)));
		// Stage 101's gift entry comes from the server answer; extra_type 1 shows that answer was
		// stored in ExtraStages.
		Assert.Equal(1, ExtraStages.ex_gift_stage[101].extra_type);
	}

	// the chapter page opens on the band the quest was opened for, with that band's songs
	[Fact]
	public void QuestChapterPageListsTheChosenBandsSongs()
	{
		Anchor();
		AddBand(1, true);
		AddMusic(101, 1);
		AddMusic(201, 2);
		// Both songs are marked as the user's, so only the band filter can leave song 201 out.
		MusicData.musicList[101].user_flg = MusicData.musicList[201].user_flg = true;
		UserData.itemMaxCnt = 100;
		UserData.itemList = new ItemInfo[0];
		// Only this page is held; the quest flow instantiates it under itself instead of stopping
		// at a missing prefab.
		training_Controller_2_ChapterSel chapters = Hold<training_Controller_2_ChapterSel>("Prefabs/1_QuestItems/102_QuestSelect");
		chapters.musicPrefab = Make<training_Make_2_MusicButton>(Shelf()).gameObject;
		quest_Controller quest = Make<quest_Controller>();
		UpToMissingPrefab(() => quest.setActive(1));
		new GameObject("extra").AddComponent<scene_Controller_GetExtraStage>().getExtraStage(quest.gameObject);
		Assert.True(RunUntil(() => quest.transform.FindChild("102_QuestSelect") != null));
		Transform grid = quest.transform.FindChild("102_QuestSelect").GetComponent<training_Controller_2_ChapterSel>().t_grid;
		// Exactly one button, for band 1's song 101. The name suffix is the one the chapter page
		// gives its buttons and is checked as it stands.
		Assert.Equal(new[] { "training_Make_2_MusicButton(Clone)999898" }, grid.GetComponentsInChildren<training_Make_2_MusicButton>(true).Select(b => b.name));
	}

	[Fact]
	public void QuestModalsShowTheBandAndSendAFullItemBoxToTheItemScreen()
	{
		Anchor();
		AddBand(1, true);
		// Band 2 is closed, so its modal shows the lock logo.
		AddBand(2, false);
		quest_Controller_BandInfoModal band = Make<quest_Controller_BandInfoModal>();
		// The modal's grid is laid out with a UITable, which Make does not add, so it is put on
		// the grid object here.
		band.t_grid.gameObject.AddComponent<UITable>();
		// The tension of 900 given by AddBand is what the HP label shows.
		band.setActive(1, band.gameObject);
		Assert.Equal("Band 1", band.lbl_BandName.text);
		Assert.Equal("900", band.lbl_Hp.text);
		// The same modal is filled again, so every label now holds band 2's values; the profile
		// shows even though the band is locked.
		band.setActive(2, band.gameObject);
		Assert.Equal("logo_lock", band.band_logo.spriteName);
		Assert.Equal("Profile 2", band.lbl_Description.text);

		// OK on the full box modal switches the scene controller to its MUMON panel before any
		// missing prefab ends the flow.
		UpToMissingPrefab(() => Make<quest_Controller_ItemCheckModal>().onPushOK());
		Assert.Equal(scene_Controller.ACTIVE_PANEL.MUMON, ObjectManager.Instance.sceneCon.activePanel);
	}

	// ---------------------------------------------------------------
	// Stage ranking
	// ---------------------------------------------------------------

	static quest_Controller_RankingModal RankingModal()
	{
		Anchor();
		AddBand(1, true);
		AddMusic(3, 1);
		quest_Controller_RankingModal modal = Make<quest_Controller_RankingModal>();
		// The modal finds these children by path, and Make does not build them because they are
		// not fields. Each path is built one level at a time and reuses a level that already
		// exists, so Header and RankItems/buttons are shared by several paths.
		foreach (string path in new[] { "Header/Sprite (jacket)", "Header/Sprite (difficult)", "Header/lbl_rank", "Header/lbl_score", "RankItems/buttons/Button_Friend", "RankItems/buttons/Button_Top100", "RankItems/buttons/Button_Facebook" })
		{
			Transform parent = modal.transform;
			foreach (string part in path.Split('/'))
			{
				Transform child = parent.Find(part) ?? new GameObject(part).transform;
				child.parent = parent;
				parent = child;
			}
			// Paths with lbl_ get a UILabel; jackets, the difficulty sprite and the tab buttons
			// get a UISprite.
			if (path.Contains("lbl_")) parent.gameObject.AddComponent<UILabel>();
			else parent.gameObject.AddComponent<UISprite>();
		}
		// These two objects were made bare by Make; the ranking layout needs a panel and a grid on
		// them.
		modal.GridRank.AddComponent<UIPanel>();
		modal.UIGridRank.AddComponent<UIGrid>();
		return modal;
	}

	[Theory]
	[InlineData("top", "tab_top100")]
	[InlineData("friend", "tab_friends")]
	public void StageRankingTabsReadTheirRankingFromTheServer(string tab, string lit)
	{
		quest_Controller_RankingModal modal = RankingModal();
		// setActive asks for the top ranking first. The friend case then pushes its tab, and both
		// cases wait until a ranking row prefab is asked for.
		UpToMissingPrefab(() => modal.setActive(new StageInfoBase { id = 101, music_id = 3, stage_status = 2, stage_difficult = 3 }, 1));
		if (tab == "friend") modal.onPushFriend();
		Assert.True(RunUntil(() => Asked("Prefabs/1_QuestItems/RankingItem")));
		string button = tab == "top" ? "Button_Top100" : "Button_Friend";
		// The pushed tab's button takes its lit sprite, tab_top100 or tab_friends.
		Assert.Equal(lit, modal.transform.Find("RankItems/buttons/" + button).GetComponent<UISprite>().spriteName);
		Assert.Equal("normal", modal.transform.Find("Header/Sprite (difficult)").GetComponent<UISprite>().spriteName);
	}

	[Theory]
	[InlineData(0, "2", null, true)]
	[InlineData(10, "2", "2   位", false)]
	[InlineData(10, "0", "ランク外", false)]
	[InlineData(12, "2", null, false)]
	public void StageRankingAnswerGivesTheUserRankOrTheNextPageOrTheEmptyNotice(int total, string rank, string label, bool empty)
	{
		quest_Controller_RankingModal modal = RankingModal();
		modal.setActive(new StageInfoBase { id = 101, music_id = 3 }, 1);
		// An answer in the server's shape: the total count, an empty ranking list, and the user's
		// best score and rank.
		var answer = new Dictionary<string, object> { { "total", total }, { "ranking", new List<object>() }, { "user", new Dictionary<string, object> { { "max_score", 800000 }, { "rank", rank } } } };
		// Total 0 brings the message modal. Total 10 with rank "2" sets the rank label to "2   位",
		// and rank "0" sets it to "ランク外". Total 12 asks for the next page panel.
		UpToMissingPrefab(() => modal.setJsonData(answer));
		Assert.Equal(empty, Asked(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL));
		// Only a total above 10 asks for the next page panel, so 10 does not and 12 does.
		Assert.Equal(total > 10, Asked("Prefabs/1_QuestItems/RankNextPagePanel"));
		// For totals 0 and 12 the rank label is not checked.
		if (label != null) Assert.Equal(label, modal.transform.Find("Header/lbl_rank").GetComponent<UILabel>().text);
	}

	[Fact]
	public void StageRankingFacebookTabKeepsTheSignInButtonWhenNotSignedIn()
	{
		quest_Controller_RankingModal modal = RankingModal();
		// The modal looks this object up by name; it stays active because no sign-in is present.
		GameObject signIn = new GameObject("FaceBookLogIn");
		modal.FunctionFacebook(0, 10);
		// With no sign-in, btnStatus stays 0 while the Facebook tab still shows its own sprite.
		Assert.False(Utility.checkFacebookLogin());
		Assert.True(signIn.activeSelf);
		Assert.Equal(0, modal.btnStatus);
		Assert.Equal("tab_facebook", modal.transform.Find("RankItems/buttons/Button_Facebook").GetComponent<UISprite>().spriteName);
	}

	// ---------------------------------------------------------------
	// Old tour: area, stage, support, booster
	// ---------------------------------------------------------------

	[Fact]
	public void OldTourReadsTheToursThenGoesFromSupportToTheBooster()
	{
		GameObject anchor = Anchor();
		AddBand(1, true);
		tour_Controller tour = Make<tour_Controller>(anchor);
		// setActive reads the tours into dataManager.tourDat, then asks for the area select page.
		UpToMissingPrefab(() => tour.setActive());
		Assert.True(RunUntil(() => Asked("Prefabs/1_TourItems/11_AreaSelect")));
		AreaInfo area = ObjectManager.Instance.dataManager.tourDat.tourList[1];
		Assert.Equal(new[] { 1, 2 }, area.stageIDs);
		// Area 1 lists stages 1 and 2 and counts as cleared in the answer read.
		Assert.True(area.isCleard);

		StageInfoBase stage = area.stageList[1];
		// Choosing a stage asks for the support select page.
		UpToMissingPrefab(() => tour.SelectStage(1, stage));
		Assert.True(Asked("Prefabs/1_TourItems/13_FriendSel"));

		// The support select is made under the tour, so the header back button reaches it through
		// the tour. The row and modal prefabs are made objects that it copies.
		TourFriendSelectController friends = Make<TourFriendSelectController>(tour.gameObject);
		TourFriendViewItem item = Make<TourFriendViewItem>();
		item.gameObject.SetActive(false);
		friends.SupportItemPrefab = item.gameObject;
		TourFriendSelectModal modal = Make<TourFriendSelectModal>();
		modal.cardPrefab = Make<BromideMakeCardOne>().gameObject;
		friends.SelectPrefab = modal.gameObject;
		friends.setActive(stage, 1);
		// Two supports are listed, and the first row is Friend 2 with 10 points.
		Assert.True(RunUntil(() => friends.gridObj.childCount == 2));
		TourFriendViewItem first = friends.gridObj.GetChild(0).GetComponent<TourFriendViewItem>();
		Assert.Equal("Friend 2", first.userName.text);
		Assert.Equal("10pt", first.friendPoint.text);

		// the header's back button goes from the support select back to the stages
		UpToMissingPrefab(() => ObjectManager.Instance.sceneCon.onPushHeaderBack());
		Assert.True(Asked("Prefabs/1_TourItems/12_StageSelect"));

		first.OnPushButton();
		// The modal opened by the row lies under the support select. Passing true also finds it
		// while inactive.
		TourFriendSelectModal chosen = friends.GetComponentInChildren<TourFriendSelectModal>(true);
		// The support's active soul shows as 60.
		Assert.Equal("60", chosen.labelActiveSoul.text);
		// OK on the modal moves on to the skill booster panel.
		UpToMissingPrefab(() => chosen.OnPushOKButton());
		Assert.True(Asked("Prefabs/9_Booster/9_SkillBoosterPanel"));
	}

	[Fact]
	public void StageDialAndStageMapMakeAnItemPerStage()
	{
		GameObject anchor = Anchor();
		AddBand(1, true);
		// The enemy master table is written encrypted into the cache, where the tour read finds
		// it.
		TestScene.WriteTable("MAST", "enemy", "{\"m_enemy\":[{\"enemy_id\":1,\"enemy_name\":\"Boss 1\"}]}");
		Scene_Controller_GetTour getTour = new GameObject("tour").AddComponent<Scene_Controller_GetTour>();
		bool read = false;
		// getTourData calls back once the tours are stored in dataManager.tourDat.
		getTour.getTourData(() => read = true);
		Assert.True(RunUntil(() => read));
		AreaInfo area = ObjectManager.Instance.dataManager.tourDat.tourList[1];

		TourStageRotateItemController dial = Make<TourStageRotateItemController>(anchor);
		// The dial uses a common_MoveItem on its own object, which is not a field, so Make does
		// not add it.
		dial.gameObject.AddComponent<common_MoveItem>();
		TourStageRotateMakeItem item = Make<TourStageRotateMakeItem>();
		item.itemRoot.AddComponent<TweenScale>();
		item.gameObject.SetActive(false);
		dial.stagePrefab = item.gameObject;
		object pushed = null;
		// The second callback receives the stage whose item is pushed.
		dial.setActive(area, n => { }, s => pushed = s);
		// One dial item per stage of area 1, so two.
		Assert.True(RunUntil(() => dial.stageParent.childCount == 2));
		TourStageRotateMakeItem second = dial.stageParent.GetChild(1).GetComponent<TourStageRotateMakeItem>();
		Assert.Equal("Bell Tower Run", second.labelMusic.text);
		// The second stage's clear condition shows a score of 300000 or more.
		Assert.Equal("スコア300000以上", second.labelClear.text);
		second.OnPushed();
		Assert.Same(area.stageList[2], pushed);

		// the map draws each stage's member in turn, also for a band of one member
		BandData.bandList[1].charaIdIndex.RemoveAt(1);
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		tour_Controller_2_StageSelect_Map map = Make<tour_Controller_2_StageSelect_Map>(anchor);
		// One stage prefab for each kind the map picks from, each inactive with a sprite on its
		// rank icon; one position per stage.
		map.stage_objects = new[] { "normal", "boss", "hard" }.Select(n => { var s = Make<tour_Make_2_StageItem>(); s.name = n; s.rankicon.AddComponent<UISprite>(); s.gameObject.SetActive(false); return s.gameObject; }).ToArray();
		map.stage_positions = new[] { new GameObject("p1").transform, new GameObject("p2").transform };
		// When its objects are placed, the map tells the receiver through SendMessage.
		map.setActive(1, receiver.gameObject);
		Assert.Contains("endSetMapObject", receiver.got);
		// Stage 1 is made from the normal prefab and stage 2 from the boss prefab, with the
		// suffixes the map gives them.
		Assert.Equal(new[] { "normal(Clone)000001", "boss(Clone)000002" }, map.GetComponentsInChildren<tour_Make_2_StageItem>(true).Select(s => s.name));
	}

	// ---------------------------------------------------------------
	// Tour map
	// ---------------------------------------------------------------

	[Fact]
	public void TourMapChecksTheCardBoxThenOpensTheAreaSelect()
	{
		GameObject anchor = Anchor();
		// 201 cards against a box of 200 brings the message modal instead of going on.
		UpToMissingPrefab(() => new GameObject("full").AddComponent<GetCardHaving>().setJsonData(new Dictionary<string, object> { { "card_num", 201 }, { "card_max", 200 } }));
		Assert.True(Asked(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL));

		TourController tour = Make<TourController>(anchor);
		// setActive(false) reads the tours and asks for the normal area select; tour 2 is read
		// with branch number 2.
		tour.setActive(false);
		Assert.True(RunUntil(() => Asked("Prefabs/1_TourItems/new/11_1_NormalAreaSelect")));
		Assert.Equal(2, ObjectManager.Instance.dataManager.tourDat.tourList[2].branch_number);
	}

	[Fact]
	public void TourMapSupportSelectDeckAndMapWork()
	{
		GameObject anchor = Anchor();
		SupportSelect supports = Make<SupportSelect>(anchor);
		TourFriendViewItem item = Make<TourFriendViewItem>();
		item.gameObject.SetActive(false);
		supports.supportItemPrefab = item.gameObject;
		SupportInfo chosen = null;
		// The callback receives the support pushed in the list.
		supports.SetActive(1, 101, "Area 1", s => chosen = s, false);
		Assert.True(RunUntil(() => supports.gridObj.childCount == 2));
		TourFriendViewItem best = supports.gridObj.GetChild(0).GetComponent<TourFriendViewItem>();
		// The first row is Guest 3, whose leader card has red soul 150.
		Assert.Equal("Guest 3", best.userName.text);
		best.OnPushButton();
		Assert.Equal(150, chosen.leaderCard.red_soul);

		// One deck whose first card has red soul 90.
		DeckData.setDeckList(new Dictionary<string, object> { { "deck_list", new List<object> { new Dictionary<string, object> { { "deck_id", 1 }, { "card_1", new Dictionary<string, object> { { "card_id", 7 }, { "red_soul", 90 } } } } } } });
		TourDeckController deck = Make<TourDeckController>(anchor);
		BromideMakeDeckOne deckOne = Make<BromideMakeDeckOne>();
		deckOne.cardPrefab = Make<BromideMakeCardOne>().gameObject;
		deckOne.gameObject.SetActive(false);
		deck.deckPrefab = deckOne.gameObject;
		int soul = -1;
		// The callback receives that 90. Afterwards the deck list holds 5 decks, though only one
		// was given.
		UpToMissingPrefab(() => deck.SetActive(1, s => soul = s));
		Assert.Equal(90, soul);
		Assert.Equal(5, DeckData.deckList.Count);
		Assert.True(Asked("Prefabs/1_TourItems/new/DeckSwitch"));

		TourMapController map = Make<TourMapController>(anchor);
		// Two map areas, each with scale 2 and its area at (10, 5).
		map.mapObjectList = new[] { "Area 1", "Area 2" }.Select(n => { MapData m = Make<MapData>(map.gameObject); m.area_name = new[] { n }; m.myScale = 2f; m.area_trans.localPosition = new Vector3(10f, 5f, 0f); return m; }).ToArray();
		Debug_AreaMove move = Make<Debug_AreaMove>();
		move.parentController = map;
		move.area_name = "Area 2";
		// SendMessage reaches OnPushButton whether or not it is public.
		move.SendMessage("OnPushButton");
		Assert.False(map.mapObjectList[0].gameObject.activeSelf);
		Assert.True(map.mapObjectList[1].gameObject.activeSelf);
		// Moving to Area 2 hides Area 1 and shows Area 2. The tween target is the area position
		// negated and scaled by myScale: (10, 5) times -2 gives (-20, -10).
		Assert.Equal(new Vector3(-20f, -10f, 0f), map.tweenPosition.to);
	}

	[Theory]
	[InlineData(0, "tour/execTour")]
	[InlineData(3, "TourNew/execTour")]
	public void TourDeckPageStartSendsTheTokenAndTheStagesExecThenAsksForTheGame(int spot, string exec)
	{
		GameObject anchor = Anchor();
		AddBand(1, true);
		// The deck page and the stage data object are held, so the start button can run through to
		// loading the game.
		HoldDeckPage();
		// The spot id picks the exec call: spot 0 expects tour/execTour, and spot 3 expects
		// TourNew/execTour.
		TourStageInfo stage = new TourStageInfo { id = 101, music_id = 101, spot_id = spot };
		TourController tour = Make<TourController>(anchor);
		tour.setActive(false, 1, stage, new SupportInfo { id = 3 });
		Assert.True(RunUntil(() => tour.GetComponentInChildren<TourStart>() != null));
		// Calls(from) reads only the server paths logged after this line.
		int from = Debug.Lines.Count;
		tour.GetComponentInChildren<TourStart>().SendMessage("OnPushStartButton");
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		Resources.Held.Clear();
		// The token is sent first, then the exec for the stage.
		Assert.Equal(new[] { "cache/setTourToken", exec }, Calls(from));
		// The stage and band are left in SelectStageData for the game scene to read.
		Assert.Same(stage, SelectStageData.stage);
		Assert.Equal(1, SelectStageData.band_id);
	}

	[Theory]
	[InlineData("", "Band 1", "900")]
	[InlineData("roulette", "???", "???")]
	public void TourBandStatsAreHiddenForARouletteStage(string mode, string name, string tension)
	{
		Anchor();
		AddBand(1, true);
		TourBandController stats = Make<TourBandController>();
		stats.bandParent = null;
		bool done = false;
		SelectStageData.stage_mode = mode;
		// stage_mode is static, so it is reset in finally to keep "roulette" out of later tests
		// even when SetActive throws.
		try { stats.SetActive(BandData.bandList[1], () => done = true); }
		finally { SelectStageData.stage_mode = string.Empty; }
		Assert.True(done);
		// A roulette stage hides the band name and tension as "???".
		Assert.Equal(name, stats.bandNameLabel.text);
		Assert.Equal(tension, stats.bandTensionLabel.text);
	}

	// ---------------------------------------------------------------
	// New tour
	// ---------------------------------------------------------------

	[Fact]
	public void NewTourChecksTheCardsThenReadsTheSpotsForTheSpotMap()
	{
		GameObject anchor = Anchor();
		NewTourController tour = Make<NewTourController>(anchor);
		// SetActive(0, 0) checks the cards, reads the spots and asks for the spot select page.
		tour.SetActive(0, 0);
		Assert.True(RunUntil(() => Asked(Def.PATH_NEW_TOUR_SELECT_PREFAB + Def.PX_NEW_TOUR_SELECT_PREFAB_SELECT_SPOT)));
		Assert.Equal(new[] { 1, 2 }, tour.tourInfo.Keys.OrderBy(k => k));
		// Spot 2 is read as closed, spot 1 as the new spot, and its area has an effect to play.
		Assert.False(tour.tourInfo[2].isOpen);
		Assert.Equal(1, tour.newSpotId);
		Assert.True(tour.newAreaInfo.IsPlayEffect());
	}

	[Fact]
	public void NewTourReadsAreasStagesAndTheBandSearch()
	{
		Anchor();
		GameObject calls = new GameObject("calls");
		NewTourSpotInfo spot = null, stages = null;
		int area_id = 0;
		Dictionary<int, bool> bands = null;
		List<NewTourAreaInfo> bandAreas = null;
		// The four readers on one object run at the same time, and RunUntil waits for all four
		// answers.
		calls.AddComponent<GetNewTourAreaData>().GetAreaData(s => spot = s, 1);
		calls.AddComponent<GetNewTourStageData>().GetStageData((s, a) => { stages = s; area_id = a; }, 11);
		calls.AddComponent<GetNewTourSearchBandData>().GetSearchBandData(b => bands = b);
		calls.AddComponent<GetNewTourSearchBandAreaData>().GetBandAreaData(l => bandAreas = l, 1);
		Assert.True(RunUntil(() => spot != null && stages != null && bands != null && bandAreas != null));
		Assert.Equal(new[] { 11, 12 }, spot.areaList.Keys.OrderBy(k => k));
		// The stage callback also gives the area id read. In that area stage 103 is the last stage
		// and 102 is not open.
		NewTourAreaInfo area = stages.areaList[area_id];
		Assert.True(area.stageList[103].isAreaLastStage);
		Assert.False(area.stageList[102].isOpen);
		// Band 1 is found by the band search, and its areas lie in spot 1.
		Assert.True(bands[1]);
		Assert.Equal(1, bandAreas[0].spot_id);
	}

	[Fact]
	public void NewTourBandSearchAreaGoesToTheStagesOfTheChosenArea()
	{
		Anchor();
		NewTourSequencer sequencer = new GameObject("sequencer").AddComponent<NewTourSequencer>();
		NewTourSearchBandArea page = new GameObject("page").AddComponent<NewTourSearchBandArea>();
		page.pageSequencer = sequencer;
		NewTourAreaInfo area = new NewTourAreaInfo();
		// The area is read from a master row with only its area and spot ids.
		area.setAreaInfoOneByMaster(new Dictionary<string, object> { { "tour_area_id", 12 }, { "tour_spot_id", 3 } });
		// Choosing an area stores its spot and area in the sequencer and moves it to the stage
		// select page.
		page.OnSelectArea(area);
		Assert.Equal(3, sequencer.selectSpotId);
		Assert.Equal(12, sequencer.selectAreaId);
		Assert.Equal((int)NewTourController.TourPage.SELECT_STAGE, sequencer.activePageId);
	}

	// ---------------------------------------------------------------
	// Tour stage ranking
	// ---------------------------------------------------------------

	// a tour stage whose music has grade scores 300000, 500000, 700000, 900000 and 990000
	static TourStageInfo RankedStage()
	{
		Anchor();
		AddBand(1, true);
		AddMusic(1, 1);
		// The grade table holds music 1 on truck 1, the same song and truck the stage names.
		TestScene.WriteTable("MAST", "musicGrade", "{\"m_music_grade\":[{\"music_id\":1,\"truck_number\":1,\"difficulty_id\":3,\"grade_score_1\":300000,\"grade_score_2\":500000,\"grade_score_3\":700000,\"grade_score_4\":900000,\"grade_score_5\":990000}]}");
		return new TourStageInfo(new Dictionary<string, object> { { "tour_stage_id", 101 }, { "tour_stage_name", "Stage 101" }, { "music_id", 1 }, { "truck_number", 1 }, { "difficulty", 2 } });
	}

	[Fact]
	public void TourRankingShowsTheStageTheUserGradeAndTheRanking()
	{
		TourStageInfo stage = RankedStage();
		TourRanking ranking = Make<TourRanking>();
		ranking.starGrid.stars = Parts<UISprite>(4);
		ranking.SetActive(stage, () => { });
		Assert.Equal("Band 1", ranking.bandNameLabel.text);
		// Four stars: three lit hosi and one hosi_2.
		Assert.Equal(new[] { "hosi", "hosi", "hosi", "hosi_2" }, ranking.starGrid.stars.Select(s => s.spriteName));
		Assert.True(RunUntil(() => Asked("Prefabs/1_TourItems/new/questRankingButton")));
		// The user grade arrives with the ranking and sets the rank sprite to rank_04.
		Assert.Equal("rank_04", ranking.myRankSprite.spriteName);
	}

	[Fact]
	public void TourRankingControllerReadsTheRankingAndTellsOfNoFriends()
	{
		TourStageInfo stage = RankedStage();
		TourRankingController controller = Make<TourRankingController>();
		controller.SetActive(stage, "1-1", true);
		Assert.Equal("Stage 101", controller.stageNameLabel.text);
		// the friend tab waits for the top ranking asked first
		controller.SendMessage("OnPushFriendRanking");
		// The user score 750000 lies between grade scores 700000 and 900000. The top ranking list
		// is filled once it is read.
		Assert.True(RunUntil(() => controller.myScoreLabel.text == "750000"));
		Assert.NotNull(Field<List<RankingInfo>>(controller, "TopRankingList"));
		Assert.Equal("rank_04", controller.myStageRankSprite.spriteName);
		// A friend ranking answer of -3 asks for the empty friends modal.
		UpToMissingPrefab(() => controller.SendMessage("MissedGetFriendRanking", new Dictionary<string, object> { { "result", -3 } }));
		Assert.True(Asked("Prefabs/1_TourItems/new/121_FriendEmptyModal"));
	}

	// ---------------------------------------------------------------
	// Live tour data
	// ---------------------------------------------------------------

	[Fact]
	public void LiveTourReadsBandSpotsStagesBossChallengeAndEvents()
	{
		Anchor();
		AddBand(1, true);
		GetLiveTourInfo live = new GameObject("live").AddComponent<GetLiveTourInfo>();
		LiveTourBoss boss = null;
		LiveTourSpotBand spotBand = null;
		bool challenged = false;
		Dictionary<int, EventList> events = null;
		// Reset to 0 so that reading 3 afterwards shows the value came from the server.
		UserData.last_play_truckno = 0;
		// Each call is awaited before the next, so the answers are read one after another.
		live.GetLiveTourSpotBandData(b => boss = b);
		Assert.True(RunUntil(() => boss != null));
		live.GetLiveTourInfoData(s => spotBand = s, 2, true);
		Assert.True(RunUntil(() => spotBand != null));
		live.SendBossChallenge(() => challenged = true, 1);
		Assert.True(RunUntil(() => challenged));
		live.GetLiveTourEventData(e => events = e);
		Assert.True(RunUntil(() => events != null));
		// The band is now at spot 2 in its best condition, the user holds 2 of booster 1, and
		// events 5 and 7 are read.
		Assert.Equal(2, BandData.bandList[1].nowHereSpotId);
		Assert.True(BandData.bandList[1].isBestCondition);
		Assert.Equal(3, UserData.last_play_truckno);
		Assert.Equal(2, BoosterMstData.userBoosterItem[1]);
		Assert.Equal(new[] { 5, 7 }, events.Keys);
	}

	// ---------------------------------------------------------------
	// Free-music tour event and extra stages
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FreeMusicEventOpensItsStagesAndHandsOnTheChosenStageOnceItsBandIsOpen(bool bandOpen)
	{
		GameObject anchor = Anchor();
		AddBand(1, bandOpen);
		FreeMusicEventController freeMusic = Make<FreeMusicEventController>(anchor);
		// With an empty area, SetActive asks for the free music select page.
		UpToMissingPrefab(() => freeMusic.SetActive(new AreaInfo(), null, null, null));
		Assert.True(Asked("Prefabs/2_TourEventItem/25_FreeMusicSelect"));

		TourEventFreeMusicSelect select = Make<TourEventFreeMusicSelect>(anchor);
		StageInfoBase chosen = null;
		int stamina = 0;
		select.SetActive(new AreaInfo(), select.myBannerTexture, (s, st) => { stamina = s; chosen = st; }, null);
		// Stage 5 costs 12 stamina and belongs to band 1.
		TourStageInfo stage = new TourStageInfo(new Dictionary<string, object> { { "tour_stage_id", 5 }, { "stamina", 12 } });
		stage.band_id = 1;
		UpToMissingPrefab(() => select.SendMessage("SelectStage", stage));
		// An open band hands the stage and its stamina to the callback. A closed band asks for the
		// enroll band connector and leaves the callback uncalled.
		Assert.Equal(bandOpen ? stage : null, chosen);
		Assert.Equal(bandOpen ? 12 : 0, stamina);
		Assert.Equal(!bandOpen, Asked("Prefabs/D_ConnectObjects/00_EnrollBand"));
	}

	[Fact]
	public void ExtraStageListMarksItsStagesWithTheGiftAndTimeLeft()
	{
		Anchor();
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		new GameObject("extra").AddComponent<scene_Controller_GetExtraStage>().getExtraStage(receiver.gameObject);
		// The receiver is told EndGetExtraStage once the extra stages are stored.
		Assert.True(RunUntil(() => receiver.got.Contains("EndGetExtraStage")));
		quest_MakeExtraIcons icons = Make<quest_MakeExtraIcons>();
		icons.setActive(new StageInfoBase { id = 101 });
		// Stage 101 has a gift entry, so the rare icon shows, the soundoll icon does not, and the
		// time left label begins with あと. Stage 999 has no entry and hides the rare icon.
		Assert.True(icons.icon_rare.activeSelf);
		Assert.False(icons.icon_soundoll.activeSelf);
		Assert.StartsWith("あと", icons.lbl_remine.text);
		icons.setActive(new StageInfoBase { id = 999 });
		Assert.False(icons.icon_rare.activeSelf);
	}

	// ---------------------------------------------------------------
	// Developer tools
	// ---------------------------------------------------------------

	[Fact]
	public void DebugAddTourSendsAResultForEachStageFromTheNewestOpenOne()
	{
		Anchor();
		AddBand(1, true);
		// The tour data connector is held as a made object, and each time the tool asks for it the
		// request is counted.
		Resources.Held[Def.PATH_D_CONNECT_OBJECTS + Def.PX_D_DAT_TOUR] = new GameObject("tour").AddComponent<Scene_Controller_GetTour>().gameObject;
		try
		{
			debug_AddTour addTour = new GameObject("debug").AddComponent<debug_AddTour>();
			int from = Debug.Lines.Count;
			// The tool is started through SendMessage, as a button click would be.
			addTour.SendMessage("OnClick");
			// stage 4 is the newest open one (5 is locked); the chain ends at the tour's last stage
			Assert.True(RunUntil(() => TimesAsked(Def.PATH_D_CONNECT_OBJECTS + Def.PX_D_DAT_TOUR) == 2));
			Assert.True(Said(from, "nowStage:4"));
			// Two results are sent, for stages 4 and 5, one after each read of the tour data.
			Assert.Equal(2, Calls(from).Count(c => c == serverConfig.tor_resultGame));
			Assert.True(Said(from, "now:1,stage:5"));
		}
		finally { Resources.Held.Remove(Def.PATH_D_CONNECT_OBJECTS + Def.PX_D_DAT_TOUR); }
	}
}
