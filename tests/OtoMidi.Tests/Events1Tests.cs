/*
 * Drives the screens of release event types 1 to 5, the mission bingo and the shared event widgets
 * against the event data that the "server" collection's fixture answers with. The tests check
 * which prefab paths are asked for, which server calls are made, and the labels, flags and
 * SelectStageData values that result. Most tests call EventScene, read the event with ReadEvent,
 * then build a page controller or widget with Make or AddComponent and call its SetActive. Where a
 * flow would go on to a prefab the test does not supply, UpToMissingPrefab wraps the call and
 * Asked checks the requested path instead. The tests share static state such as UserData,
 * SelectStageData, PlayerPrefs and ObjectManager.Instance, and xUnit does not run tests of one
 * collection in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// Release events 01-05, the mission bingo and the shared event parts. The stand-in server's event
// (EventManager/topOpen) has the five types.
[Collection("server")]
public class Events1Tests
{
	/// <summary>
	/// Asking for the ServerFixture makes xUnit build the collection's fixture before these tests
	/// run; the instance is not kept.
	/// </summary>
	public Events1Tests(ServerFixture server) { }

	// what a quest button tells its page
	class QuestReceiver : IEventQuestButton
	{
		/// <summary>
		/// Stays null until the button passes a stage on; the heart-check theory compares it with
		/// its stage to tell whether the play went through.
		/// </summary>
		public StageInfoBase selected;
		public void OnQuestSelectButton(StageInfoBase in_stage) { selected = in_stage; }
		/// <summary>
		/// Only the selection is recorded; the ranking and ended callbacks do nothing.
		/// </summary>
		public void OnStageRankingButton() { }
		public void OnStageEnded() { }
	}

	// ---------------------------------------------------------------
	// the release-event frame
	// ---------------------------------------------------------------

	[Fact]
	public void EventScreenReadsTheEventShowsItsTypesAndOpensATypesPages()
	{
		GameObject anchor = EventScene();
		// Making the controller on the scene's anchor is expected to register it as
		// ObjectManager.Instance.ReleaseEventRoot, which the next line checks.
		ReleaseEventController screen = Make<ReleaseEventController>(anchor);
		Assert.Same(screen.gameObject, ObjectManager.Instance.ReleaseEventRoot);
		screen.SetActive(Banner);
		// A request for the type-01 top button prefab shows that the top page has been built from
		// the event that was read and is laying out its type buttons.
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event01/Event01_TopButton")));
		Assert.Equal("EventTop", screen.activeObject.name);

		// a type's pages take the place of the top page
		UpToMissingPrefab(() => screen.OnSelectTopEventButton(new EventTypeInfo(new Dictionary<string, object> { { "event_type", 4 } })));
		Assert.True(Asked(EVENT_PATH + "Event04/Event04_PageController"));
	}

	[Fact]
	public void EventIsReadWithItsTypesRewardsUserStateGachaAndItems()
	{
		// EventScene is called only for its setup here; the anchor it returns is not needed.
		EventScene();
		EventInfo info = ReadEvent();
		// Every figure in this test comes from the fixture's topOpen reply, so a change to that
		// reply must be matched here.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, info.event_type_ids);
		Assert.False(info.IsEventClose());
		EventTypeInfo point = info.event_types[2];
		// For point type 2 the next point gift has a base of 800, and 300 more points are needed
		// to reach it.
		Assert.Equal(800, point.getNextPointGift().baseNum);
		Assert.Equal(300, point.next_reward_point);
		Assert.Equal(new[] { 21 }, point.areaList.Keys);
		Assert.False(info.bossAppearFlg);
		// appearBossID is read as 7 even though bossAppearFlg is false, so the two values are kept
		// independently.
		Assert.Equal(7, info.appearBossID);
		Assert.True(info.eventGachaData[1].IsOpenGacha());
		Assert.Equal(12, info.userItemInfoList[901].total_item_count);
		// userEventInfo is typed by event: for type 5 it is an Event05_UserInfo, and the cast
		// would fail for any other class.
		EventPanelData panel = ((Event05_UserInfo)info.event_types[5].userEventInfo).panelInfo;
		// The panel has 2 pieces, 1 of them cleared, and piece 2 is the one that uses the roulette
		// (the roulette test reuses that piece).
		Assert.Equal(new[] { 2, 1 }, new[] { panel.piece_count, panel.piece_clear_count });
		Assert.True(panel.pieceList[2].IsUseRoulette());
	}

	// ---------------------------------------------------------------
	// the high score event
	// ---------------------------------------------------------------

	[Fact]
	public void HighScorePagesReadTheAreasStagesShowTheRankAndTakeAStageToTheSupportSelect()
	{
		EventScene();
		EventInfo info = ReadEvent();
		// The Messenger collects, in got, the messages the page controller sends out; the last
		// step checks it for "exit".
		Messenger messenger = new Messenger();
		Event01_PageController pages = new GameObject("pages").AddComponent<Event01_PageController>();
		// The arguments after Banner are the page id (1) and the area id (0), the same order the
		// floor test fills with a PageType and area 42.
		pages.SetActive(EventTypeInfo.EVENT_TYPE.EventHighScore, info, Banner, 1, 0, messenger);
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event01/ReleaseEventHighScoreStageSelect")));
		EventAreaInfo area = info.event_types[1].areaList[11];
		ReleaseEventStageInfo stage = area.eventStageList[111];
		Assert.Equal(new[] { 111, 112 }, area.eventStageList.Keys);
		Assert.Equal(EventTypeInfo.EVENT_TYPE.EventHighScore, stage.event_type);
		// Opening the pages writes the event id from the read data into the static
		// SelectStageData, which the later play steps use.
		Assert.Equal(5, SelectStageData.event_id);

		// The stage select is made on the pages' own object, and its SetActive(pages) reads the
		// user's rank 3 and score 1200 from the pages' event.
		ReleaseEventHighScoreStageSelect select = Make<ReleaseEventHighScoreStageSelect>(pages.gameObject);
		select.SetActive(pages);
		Assert.Equal(new[] { "3", "1200" }, new[] { select.labelUserRank.text, select.labelUserScore.text });
		// Choosing a high score stage goes on to the support select prefab, and the stage is not
		// marked as a boss stage.
		UpToMissingPrefab(() => select.OnQuestSelectButton(stage));
		Assert.True(Asked(ReleaseEventTypePageController.PATH_TOUR_ITEMS + "13_SupportSelect"));
		Assert.False(SelectStageData.isBossStage);

		// the total ranking: the user's rank is taken before the ranking window opens
		select.SendMessage("OnPushHighScoreRankingButton");
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Common/RankingModal")));
		Assert.Equal(2, info.event_types[1].user_rank);

		// From the first page, going back leaves the event, and the pages tell the messenger
		// "exit" exactly once.
		pages.SendMessage("OnPageBackButton");
		Assert.Equal(new[] { "exit" }, messenger.got);
	}

	/// <summary>
	/// Builds a high score stage by hand without reading the server. Its max_score of 812000 is the
	/// best shown by the ranking, and the quest button shows it as "812,000".
	/// </summary>
	static ReleaseEventStageInfo Stage111()
	{
		return new ReleaseEventStageInfo { id = 111, name = "Stage 111", music_id = 101, band_id = 1, track_number = 1, max_score = 812000, stamina_type = 9, use_stamina = 10, event_type = EventTypeInfo.EVENT_TYPE.EventHighScore };
	}

	[Fact]
	public void HighScoreStageRankingShowsTheUsersBestAndTheRanking()
	{
		EventScene();
		ReleaseEventHighScoreRanking ranking = Make<ReleaseEventHighScoreRanking>();
		// The close callback passed here is empty; the test only reads the labels once the
		// ranking's button prefab has been asked for.
		ranking.SetActive(ReadEvent(), Stage111(), EventTypeInfo.EVENT_TYPE.EventHighScore, () => { });
		Assert.True(RunUntil(() => Asked("Prefabs/1_TourItems/new/questRankingButton")));
		// The user's rank is shown as the "rank_01" sprite next to the stage name and the user's
		// best score.
		Assert.Equal(new[] { "Stage 111", "812000", "rank_01" }, new[] { ranking.stageNameLabel.text, ranking.myScoreLabel.text, ranking.myRankSprite.spriteName });
	}

	// ---------------------------------------------------------------
	// each event's play request
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(1, StageInfoBase.STAGE_TYPE.EVENT, "", "EventType01/execEvent")]
	[InlineData(2, StageInfoBase.STAGE_TYPE.EVENT, "", "EventType02/execEvent")]
	[InlineData(2, StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE, "", "EventType02/execEventSp")]
	[InlineData(3, StageInfoBase.STAGE_TYPE.EVENT, "", "EventType03/execEvent")]
	[InlineData(3, StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR, "", "EventType03/execEventSp")]
	[InlineData(4, StageInfoBase.STAGE_TYPE.EVENT, "floor", "EventType04/execEvent")]
	[InlineData(4, StageInfoBase.STAGE_TYPE.EVENT, "sp_challenge", "EventType04/execEventExtra")]
	[InlineData(4, StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE, "", "EventType04/execEventExtraSp")]
	[InlineData(5, StageInfoBase.STAGE_TYPE.PANEL_EVENT, "", "EventType05/execEvent")]
	[InlineData(5, StageInfoBase.STAGE_TYPE.PANEL_EVENT, "roulette", "EventType05/execEventRoulette")]
	public void PlayOfAnEventStageIsReportedByItsTypeThenTheGameStarts(int eventType, StageInfoBase.STAGE_TYPE stageType, string mode, string path)
	{
		EventScene();
		// PlayEventStage returns the log position that Calls reads from. Its last argument is true
		// only for the boss-appear stage type, so the request goes to that event's Sp path.
		int from = PlayEventStage(new EventInfo(), eventType, stageType, mode, stageType == StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR);
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		// Single makes this fail unless exactly one server call follows the play. EndsWith matches
		// the type and action part of the path, for example "EventType04/execEventExtra" for type
		// 4 in "sp_challenge" mode.
		Assert.EndsWith(path, Calls(from).Single());
		// the boosters bought go with the high score play and are then cleared
		Assert.Equal(eventType == 1 ? 0 : 1, SelectStageData.eventInfo.boosterSelectList.Count);
	}

	// ---------------------------------------------------------------
	// the point event and the reward window
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(ReleaseEventRewardModalController.RewardTabType.RANKING)]
	[InlineData(ReleaseEventRewardModalController.RewardTabType.POINT)]
	public void RewardWindowOpensOnTheTabItsCallerNamesWithTheTabsTheEventHas(ReleaseEventRewardModalController.RewardTabType tab)
	{
		EventScene();
		EventInfo info = ReadEvent();
		// All types but 2 are removed, leaving only the point type. As a result the high score
		// tab's button is hidden while the point and special buttons stay shown.
		foreach (int type in new[] { 1, 3, 4, 5, 6, 7, 8 }) info.event_types.Remove(type);
		ReleaseEventRewardModalController modal = Make<ReleaseEventRewardModalController>();
		UpToMissingPrefab(() => modal.SetActive((int)tab, info, 1f));
		Assert.True(Asked(EVENT_PATH + "Common/RewardItem"));
		Assert.Equal(new[] { false, true, true }, new[] { modal.buttonHighScore, modal.buttonPoint, modal.buttonSpecial }.Select(b => b.gameObject.activeSelf));
		// Which panel should be visible depends on the tab: RANKING shows pointRewardController
		// and POINT shows specialRewardController. Either way the label shows the user's 500
		// points.
		RewardPanelController shown = tab == ReleaseEventRewardModalController.RewardTabType.RANKING ? modal.pointRewardController : modal.specialRewardController;
		Assert.True(shown.activeObject.activeSelf);
		Assert.Equal("500", shown.labelUserScore.text);
	}

	[Fact]
	public void PointPagesOpenTheirStageSelectWithTheUsersRank()
	{
		EventScene();
		EventInfo info = ReadEvent();
		Event02_PageController pages = new GameObject("pages").AddComponent<Event02_PageController>();
		// The point pages open with EventMusic as the type enum and page 1, area 0.
		pages.SetActive(EventTypeInfo.EVENT_TYPE.EventMusic, info, Banner, 1, 0, new Messenger());
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event02/ReleaseEventPointStageSelect")));
		ReleaseEventPointStageSelect select = Make<ReleaseEventPointStageSelect>(pages.gameObject);
		select.SetActive(pages);
		// The stage select reads the user's rank 8 and score 500 from the point type's user info.
		Assert.Equal(new[] { "8", "500" }, new[] { select.labelUserRank.text, select.labelUserScore.text });
		// a soundoll stage is played only with the soundoll it costs
		ReleaseEventStageInfo stage = info.event_types[2].areaList[21].eventStageList[211];
		// Stage 211 costs soundoll: with the user's soundoll as read, IsStagePlayOK returns -2.
		// After UserData.soundoll is set to 3000 it returns 1.
		Assert.Equal(-2, stage.IsStagePlayOK());
		UserData.soundoll = 3000;
		Assert.Equal(1, stage.IsStagePlayOK());
	}

	// ---------------------------------------------------------------
	// the Halloween boss event and its candy gacha
	// ---------------------------------------------------------------

	[Fact]
	public void HalloweenStageSelectShowsTheGhostMeterAndTheCandyGachaDraws()
	{
		GameObject anchor = EventScene();
		EventInfo info = ReadEvent();
		Event03_PageController pages = new GameObject("pages").AddComponent<Event03_PageController>();
		// The Halloween pages are opened with BOSS_APPEAR as their type enum.
		pages.SetActive(EventTypeInfo.EVENT_TYPE.BOSS_APPEAR, info, Banner, 1, 0, new Messenger());
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event03/HalloweenStageSelect")));
		HalloweenStageSelect select = Make<HalloweenStageSelect>(pages.gameObject);
		select.SetActive(pages);
		// The boss has not appeared, so only the normal objects are shown.
		Assert.True(select.activeObjectsNormal.activeSelf);
		Assert.False(select.activeObjectsBoss.activeSelf);
		// The ghost meter of 42.50% gives a fill of 0.425 and puts the hand at x = -135 + 310 ×
		// 0.425 = -3.25.
		Assert.Equal("42.50%", select.bossMeterValue.text);
		Assert.Equal(0.425f, select.spriteBossMeter.fillAmount, 3);
		Assert.Equal(-135f + 310f * 0.425f, select.modelBossMeterHand.localPosition.x, 3);

		// the gacha spends candy: the result, the new candy count and the user read again
		HalloweenSendEventGachaInfo send = new GameObject("send").AddComponent<HalloweenSendEventGachaInfo>();
		// user_level is zeroed so the wait below can tell the user has been read again: the level
		// only becomes 12 through that read.
		UserData.user_level = 0;
		// Debug.Lines.Count marks where the server calls made by this gacha start in the log.
		int from = Debug.Lines.Count;
		int pattern = 0, candy = 0;
		List<EventGachaResultInfo> results = null;
		// The first callback receives the result pattern, the new candy count and the result list.
		// The wait needs both the list and the user read again.
		send.execGacha(info.eventGachaData[1], (p, c, r) => { pattern = p; candy = c; results = r; }, () => { });
		Assert.True(RunUntil(() => results != null && UserData.user_level == 12));
		Assert.Equal(new[] { 2, 9 }, new[] { pattern, candy });
		Assert.True(results[0].myGetCardInfo.newFlg);
		Assert.Equal(300, results[1].drop_num);
		// The calls come in a fixed order: the gacha token is set first, then the draw is made,
		// then the user is read.
		Assert.Equal(new[] { "cache/setGachaToken", "EventGacha/execEventGacha", "user/getUser" }, Calls(from));
	}

	[Fact]
	public void CandyGachaDrawFromTheEventsGachaPageEndsOnItsResultThenDrawsAgain()
	{
		GameObject anchor = EventScene();
		ReleaseEventController screen = Make<ReleaseEventController>(anchor);
		screen.SetActive(Banner);
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event01/Event01_TopButton")));
		// Each Hold supplies a prefab under the path the flow asks for, so the gacha flow can run
		// to its result instead of stopping at a missing prefab.
		Hold<HalloweenGachaController>(EVENT_PATH + "Event03/EventGachaPanel");
		Hold<HalloweenGachaModal>(EVENT_PATH + "Event03/HalloweenGachaModal");
		// The result grid gets a UIGrid with five entries per line before any result is laid out.
		Hold<HalloweenGachaResult>(EVENT_PATH + "Event03/HalloweenGachaResult").gridObj.gameObject.AddComponent<UIGrid>().maxPerLine = 5;
		Hold<CreateGachaCardOne>("Prefabs/3_GachaItems/ListGachaCard");
		Wire(Hold<ItemIcon>(EVENT_PATH + "Event03/EventGachaItem").gameObject.AddComponent<CreateGachaCardOne>(), 1);
		Hold<GachaResultModal>("Prefabs/3_GachaItems/32_1_GachaResultModal");

		// Opens the candy gacha page for the Halloween type, with 0 as the second argument.
		screen.OnMoveGachaPage(EventTypeInfo.EVENT_TYPE.BOSS_APPEAR, 0);
		HalloweenGachaModal modal = screen.GetComponentInChildren<HalloweenGachaModal>();
		// The draw is only pushed once the modal's gacha picture has loaded.
		Assert.True(RunUntil(() => modal.eventGachaTexture.mainTexture != null));
		modal.SendMessage("OnPushGacha");
		Assert.True(RunUntil(() => Asked("Prefabs/3_GachaItems/32_1_GachaResultModal")));
		HalloweenGachaResult result = screen.GetComponentInChildren<HalloweenGachaResult>();
		// The result lists the card first and the item second, with each name ending in its
		// position, 00 and 01.
		Assert.Equal(new[] { "ListGachaCard00", "EventGachaItem01" }, result.gridObj.GetComponentsInChildren<CreateGachaCardOne>().Select(c => c.name));
		// The item entry's icon shows the "dollar" sprite.
		Assert.Equal("dollar", result.gridObj.GetComponentInChildren<ItemIcon>().itemSprite.spriteName);

		// the new card's detail is closed, then one more draw opens the gacha window again
		result.GetComponentInChildren<GachaResultModal>().SendMessage("OnPushClose");
		// GoGacha is sent again on each check until the gacha modal prefab has been asked for a
		// second time.
		Assert.True(RunUntil(() => { result.SendMessage("GoGacha"); return TimesAsked(EVENT_PATH + "Event03/HalloweenGachaModal") == 2; }));
	}

	// ---------------------------------------------------------------
	// the floor event
	// ---------------------------------------------------------------

	[Fact]
	public void FloorPagesReadTheAreasThenAnAreasStagesAndShowTheNextReward()
	{
		EventScene();
		EventInfo info = ReadEvent();
		Event04_PageController pages = new GameObject("pages").AddComponent<Event04_PageController>();
		// The floor type is passed as a cast 4 and opens on its area select page.
		pages.SetActive((EventTypeInfo.EVENT_TYPE)4, info, Banner, (int)Event04_PageController.PageType.SELECT_AREA, 0, new Messenger());
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event04/Event04_AreaSelect")));
		EventTypeInfo floor = info.event_types[4];
		// The floor type has areas 41 and 42, and area 41's episode title is read along with them.
		Assert.Equal(new[] { 41, 42 }, floor.event_area_ids);
		Assert.Equal("The first floor", floor.areaList[41].areaEpisode.title);

		Event04_AreaSelect select = Make<Event04_AreaSelect>(pages.gameObject);
		UpToMissingPrefab(() => select.SetActive(pages));
		Assert.True(Asked(EVENT_PATH + "Event04/Event04_AreaSlider"));
		// The current points are shown with a "PT" suffix as 500PT. The next reward needs 500
		// points and gives 800 items.
		Assert.Equal(new[] { "500PT", "500", "800" }, new[] { select.labelCurrentPoint.text, select.labelNextPoint.text, select.labelItemCount.text });
		// Opening the area page does not select an area.
		Assert.False(pages.IsAreaSelected());

		// the extra area: its stages are played as its challenge
		Event04_PageController stages = new GameObject("stages").AddComponent<Event04_PageController>();
		// A second controller opens straight on the stage page of area 42, the extra area.
		stages.SetActive((EventTypeInfo.EVENT_TYPE)4, info, Banner, (int)Event04_PageController.PageType.SELECT_STAGE, 42, new Messenger());
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event04/Event04_StageSelect")));
		// HoldDeckPage supplies the deck page that the support choice goes on to.
		HoldDeckPage();
		UpToMissingPrefab(() => stages.OnStageSelect(floor.areaList[42].eventStageList[421]));
		stages.SendMessage("OnSelectSupport", new SupportInfo());
		// Held is emptied so that later requests in this collection are not served from these
		// prefabs.
		Resources.Held.Clear();
		// Area 42's stage sets the area mode to "sp_challenge" with challenge 9.
		Assert.Equal("sp_challenge", SelectStageData.area_mode);
		Assert.Equal(9, SelectStageData.challenge_id);
	}

	[Fact]
	public void ExtraAreaOpeningIsShownOnceAndTheClosedAreaShowsItsChains()
	{
		EventScene();
		// Area 42 has open_type 2 and open_flg 1, which the slider shows with the extra entity
		// prefab.
		EventAreaInfo extra = new EventAreaInfo(new Dictionary<string, object> { { "event_area_id", 42 }, { "open_type", 2 }, { "open_flg", 1 } });
		Event04_AreaSlider slider = Make<Event04_AreaSlider>();
		UpToMissingPrefab(() => slider.SetActive(null, 0, new[] { extra }, Banner));
		Assert.True(Asked(EVENT_PATH + "Event04/Event04_AreaSliderEntityExtra"));
		slider.OnLookExtraEffectFinished(extra);
		// The key is built from event id 5 and area id 42, and the value 1 marks this opening as
		// already seen.
		Assert.Equal(1, PlayerPrefs.GetInt("LookExtraRelease_5_42"));

		Event04_CloseExtraArea chains = Make<Event04_CloseExtraArea>();
		// All three chains start hidden, and SetActive(2) shows the first two.
		chains.textureChainArray = Parts<UITexture>(3);
		foreach (UITexture chain in chains.textureChainArray) chain.gameObject.SetActive(false);
		chains.SetActive(2);
		Assert.Equal(new[] { true, true, false }, chains.textureChainArray.Select(c => c.gameObject.activeSelf));
	}

	// ---------------------------------------------------------------
	// the panel-mission event
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(false, EVENT_PATH + "Common/" + ReleaseEventTopTutorial.PREFAB_NAME)]
	[InlineData(true, EVENT_PATH + "Event05/Event05_PanelHome")]
	public void PanelPagesReadTheEventAndShowTheTutorialOnTheFirstVisitThenTheBoard(bool visited, string page)
	{
		EventScene();
		// A stored value under "T_EVENT_5" marks the tutorial as seen; without it the common
		// tutorial prefab is asked for instead of the panel home.
		if (visited) PlayerPrefs.SetInt("T_EVENT_5", 5);
		EventInfo info = ReadEvent();
		Event05_PageController pages = new GameObject("pages").AddComponent<Event05_PageController>();
		pages.SetActive(EventTypeInfo.EVENT_TYPE.PANEL_MISSION, info, Banner, 1, 0, new Messenger());
		Assert.True(RunUntil(() => Asked(page)));
		// In both cases the controller reports page 1 as active.
		Assert.Equal(1, pages.activePageId);
	}

	[Fact]
	public void RoulettePieceTurnsItsRouletteAndPlaysTheStageItChose()
	{
		EventScene();
		EventInfo info = ReadEvent();
		Event05_PageController pages = new GameObject("pages").AddComponent<Event05_PageController>();
		pages.SetActive(EventTypeInfo.EVENT_TYPE.PANEL_MISSION, info, Banner, 1, 0, new Messenger());
		// Piece 2 is the roulette piece of the event that was read.
		EventPanelPieceData piece = ((Event05_UserInfo)info.event_types[5].userEventInfo).panelInfo.pieceList[2];
		pages.selectPanelPieceInfo = piece;
		// NextSequence goes straight to the support select page, using the piece set on the line
		// above.
		pages.NextSequence((int)Event05_PageController.PageType.SELECT_SUPPORT);
		Assert.True(RunUntil(() => Asked(ReleaseEventTypePageController.PATH_TOUR_ITEMS + "13_SupportSelect")));
		ReleaseEventStageInfo stage = piece.stageInfo;
		// The stage built from the piece has music 102, boss 7, track 2, stage status 3 and clear
		// type 5, and its music title is filled in.
		Assert.Equal(new[] { 102, 7, 2, 3, 5 }, new[] { stage.music_id, stage.boss_id, stage.track_number, stage.stage_status, stage.clearType });
		Assert.Equal("Song 102", stage.music_title);
		// The static SelectStageData now carries "roulette" as the stage mode for the play.
		Assert.Equal("roulette", SelectStageData.stage_mode);
	}

	// ---------------------------------------------------------------
	// the mission bingo
	// ---------------------------------------------------------------

	[Fact]
	public void BingoReadsTheSheetOpensItAndShowsItsRewards()
	{
		GameObject anchor = EventScene();
		BingoPanelController bingo = Make<BingoPanelController>(anchor);
		// Making the panel on the anchor is expected to register it as
		// ObjectManager.Instance.BingoRoot.
		Assert.Same(bingo, ObjectManager.Instance.BingoRoot);
		bingo.setActive();
		Assert.True(RunUntil(() => Asked("Prefabs/12_BingoITems/13_BingoMain")));
		BingoSheetInfo sheet = null;
		// The callback runs once the latest bingo info has been read, and only then is the latest
		// sheet fetched.
		bingo.GetLatestBingoInfo(() => sheet = bingo.GetLatestBingoSheet());
		Assert.True(RunUntil(() => sheet != null));
		Assert.Equal(2, sheet.sheet_id);
		Assert.False(sheet.IsSheetComplete());
		// Piece 4 is newly opened; after SetPlayEndEffectStatus it counts as opened.
		Assert.True(sheet.pieceList[4].newOpened);
		sheet.pieceList[4].SetPlayEndEffectStatus();
		Assert.True(sheet.pieceList[4].opened);

		// the sheet's reward page: the whole sheet's card first
		BingoReward reward = Make<BingoReward>();
		reward.SetActive(sheet);
		// The reward page shows the sheet's reward name and the complete-sheet card (Card 1001,
		// x1).
		Assert.Equal(new[] { "シート2報酬", "Card 1001", "x1" }, new[] { reward.rewardNameLabel.text, reward.compRewardNameLabel.text, reward.compRewardCountLabel.text });

		// a line reward's title
		CreateRewardItem item = Make<CreateRewardItem>();
		// The line reward at index 4 of the sheet's list is made in slot 0; the flag passed is
		// true and the button shows "reward_clear".
		UpToMissingPrefab(() => item.CreateLineRewardItem(0, sheet.sheetReward.lineRewardList[4], true));
		Assert.Equal("縦1列目のビンゴ達成報酬!", item.rewardTitleLabel.text);
		Assert.Equal("reward_clear", item.myButtonSprite.spriteName);

		// every sheet done
		BingoControllerMain main = Make<BingoControllerMain>();
		// With no sheet (null) the reward button is hidden and the curtain is shown.
		main.SetActive(null);
		Assert.False(main.rewardButtonObject.activeSelf);
		Assert.True(main.curtainObject.activeSelf);
	}

	[Theory]
	[InlineData(5, 0)]
	[InlineData((int)scene_Controller.ACTIVE_PANEL.P_BINGO, 1)]
	public void BingoMissionGoesOnlyToAPanelItCanMoveTo(int panel, int stays)
	{
		GameObject anchor = EventScene();
		BingoPanelController bingo = Make<BingoPanelController>(anchor);
		scene_Controller scene = anchor.GetComponent<scene_Controller>();
		// SceneChange is given the panel number: for 5 the scene's activePanel becomes panel 5,
		// but for P_BINGO it stays NONE.
		UpToMissingPrefab(() => bingo.SceneChange(panel));
		Assert.Equal(stays == 1 ? scene_Controller.ACTIVE_PANEL.NONE : (scene_Controller.ACTIVE_PANEL)panel, scene.activePanel);
	}

	// ---------------------------------------------------------------
	// shared event widgets and data
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(9, 10, 25, 30, "select")]
	[InlineData(9, 10, 5, 30, "heart")]
	[InlineData(9, 40, 25, 30, "rank")]
	public void QuestButtonShowsTheStageAndChecksTheHeartsBeforeItIsPlayed(int staminaType, int use, int stamina, int staminaMax, string result)
	{
		// Each case sets the stamina and its maximum before the event is read. With use 10 and
		// stamina 25 the stage can be selected. With stamina 5 the play is refused, and a use of
		// 40 against a maximum of 30 is refused too.
		EventScene();
		UserData.stamina = stamina;
		UserData.stamina_max = staminaMax;
		EventInfo info = ReadEvent();
		ReleaseEventStageInfo stage = Stage111();
		stage.use_stamina = use;
		stage.stamina_type = staminaType;
		EventQuestButton button = Make<EventQuestButton>();
		// Each badge gets a child UISprite, because the button colours the sprite it finds there.
		foreach (GameObject badge in new[] { button.master_combo_Badge, button.full_combo_Badge }) new GameObject("mark").AddComponent<UISprite>().transform.parent = badge.transform;
		button.otoGameModeBadges.AddComponent<OtoGameEventModeDisp>();
		QuestReceiver receiver = new QuestReceiver();
		// The high score type is passed with the hand-built stage. The nulls and 0 fill the
		// arguments this test does not use.
		button.SetActive(receiver, info, 0, null, EventTypeInfo.EVENT_TYPE.EventHighScore, stage, null);
		// The heart label is the use with a minus sign, for example "-10". The best score is
		// formatted with a thousands separator as "812,000".
		Assert.Equal(new[] { "Song 101", "-" + use, "812,000", "Band 1" }, new[] { button.musicTitleLabel.text, button.useHeartLabel.text, button.myScoreLabel.text, button.pointStageNameLabel.text });
		// The master combo badge is drawn in COLOR_GRAY_TYPE_80.
		Assert.Equal(gameConfig.COLOR_GRAY_TYPE_80, button.master_combo_Badge.GetComponentInChildren<UISprite>().color);

		// Only the requests made after this point are searched for the message window.
		int from = Resources.Requested.Count;
		UpToMissingPrefab(() => button.SendMessage("OnPushQuest"));
		// A refused play opens the common message window; a play that is allowed passes the stage
		// to the receiver instead.
		bool window = Resources.Requested.Skip(from).Contains(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL);
		Assert.Equal(result != "select", window);
		Assert.Equal(result == "select", receiver.selected == stage);
	}

	[Fact]
	public void BossViewerShowsTheBossAndOnlyTheObjectsOfItsState()
	{
		EventScene();
		EventBossInfoViewer viewer = Make<EventBossInfoViewer>();
		// Only one object is given for each of the appeared and not-yet states; the survive state
		// has none.
		viewer.objViewBossEncount = new[] { new GameObject("appeared") };
		viewer.objViewBossNoEncount = new[] { new GameObject("not yet") };
		viewer.objViewBossSurvive = new GameObject[0];
		foreach (GameObject o in viewer.objViewBossEncount.Concat(viewer.objViewBossNoEncount)) o.SetActive(false);
		// The label text is a template whose _HP_ and _MAXHP_ parts the viewer replaces, giving
		// "250/1000".
		viewer.lblNowHp.text = "_HP_/_MAXHP_";
		viewer.strReplaceExtra = "_NAME_ in _AREA_ _DIFF_";
		// All eight stars start hidden, so each one shown was turned on by SetActive.
		viewer.displayBossLevel.starObjects = Parts<UISprite>(8);
		foreach (UISprite star in viewer.displayBossLevel.starObjects) star.gameObject.SetActive(false);
		EventBossInfo boss = new EventBossInfo { name = "Ghost", eventAreaName = "Rooftop", enemy_level = 7, hp = 1000, nowHp = 250, afterGauge = 30, maxGauge = 120, enemyStatus = 1, zokusei_id = 5 };
		viewer.SetActive(boss);
		// The encounter gauge is afterGauge 30 over maxGauge 120, shown as 25.00%. The level 7 is
		// written as ★7 in place of _DIFF_.
		Assert.Equal(new[] { "250/1000", "25.00%", "Ghost in Rooftop ★7" }, new[] { viewer.lblNowHp.text, viewer.lblEncountGauge.text, viewer.lblReplaceExtra.text });
		// The HP fill is nowHp 250 over hp 1000.
		Assert.Equal(0.25f, viewer.spriteHpGauge.fillAmount, 3);
		// zokusei_id 5 selects the "dark" attribute sprite.
		Assert.Equal("dark", viewer.spriteAttributeIcon.spriteName);
		// enemyStatus 1 shows the appeared objects and hides the not-yet ones.
		Assert.True(viewer.objViewBossEncount[0].activeSelf);
		Assert.False(viewer.objViewBossNoEncount[0].activeSelf);
		// a level above 6 shows the two last stars
		Assert.True(viewer.displayBossLevel.starObjects[7].gameObject.activeSelf);
	}

	[Theory]
	[InlineData(16, "エピソードが追加されました、\nエピソードページよりご確認ください。\n")]
	[InlineData(4, "報酬はプレゼントBOXから受け取ってください。\n")]
	public void PointRewardWindowTellsWhereTheRewardsGo(int itemType, string text)
	{
		EventScene();
		EventPointRewardGetModal modal = Make<EventPointRewardGetModal>();
		// gridParent is cleared before SetActive; the test checks only the title, the text and the
		// close.
		modal.gridParent = null;
		bool closed = false;
		// Item type 16 gives the first text and type 4 the second. The title passed in is shown as
		// it is.
		modal.SetActive(new List<RewardInfo> { new RewardInfo { giftItemType = itemType } }, () => closed = true, EventPointRewardGetModal.PREFAB_TITLE_MISSION);
		Assert.Equal(EventPointRewardGetModal.PREFAB_TITLE_MISSION, modal.lblTitle.text);
		Assert.Equal(text, modal.lblItemInformation.text);
		// Closing runs the callback given to SetActive.
		modal.OnPushClose();
		Assert.True(closed);
	}

	[Fact]
	public void EventBingoCardIsReadAndItsSquaresAndLinesChanged()
	{
		EventBingoData bingo = new EventBingoData();
		// The card data is nested as bingo_card_info, then bingo_card, then piece_list and
		// line_list, with one piece (id 5) and one line (id 1), both at status 0.
		bingo.SetBingoCard(new Dictionary<string, object> { { "bingo_card_info", new Dictionary<string, object> {
			{ "bingo_card_count", 2 },
			{ "bingo_card", new Dictionary<string, object> {
				{ "piece_list", new List<object> { new Dictionary<string, object> { { "piece_id_no", 5 }, { "status", 0 } } } },
				{ "line_list", new List<object> { new Dictionary<string, object> { { "line_id", 1 }, { "status", 0 } } } } } } } } });
		// With an empty icon info the event counts as one without bingo, while the card read above
		// still exists.
		bingo.SetBingoIconInfo(new Dictionary<string, object>());
		Assert.True(bingo.CheckExistBingoCard());
		Assert.True(bingo.isNoBingoEvent);
		Assert.Equal(2, bingo.countBingoCard);
		EventBingoPiece piece = bingo.bingoCard.dicPiece[5];
		// The piece and line statuses are written through the data object, and the piece and the
		// line map show the new values.
		bingo.UpdatePiecesStatus(piece, (EventBingoPiece.STATUS)2);
		bingo.UpdateLineStatus((EventBingoCard.LINE_ID)1, (EventBingoCard.LINE_STATUS)1);
		Assert.Equal((EventBingoPiece.STATUS)2, piece.status);
		Assert.Equal((EventBingoCard.LINE_STATUS)1, bingo.bingoCard.lineList[(EventBingoCard.LINE_ID)1]);
	}
}
