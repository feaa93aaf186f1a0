/*
 * Tests drive the type 9 roulette map, the type 10 boss map, the SP challenge offered after a
 * play, the old weekend and weekday event screens, and the deck page's start button. Each test
 * calls EventScene first. It then builds an EventInfo from inline JSON or server data, opens a
 * page controller, and pushes it with SendMessage and frame-running helpers. It checks which
 * prefabs were asked for, which server calls came after a recorded log count, and which windows
 * were logged. The tests share static state such as SelectStageData, UserData, PlayerPrefs and the
 * Debug line log. The xUnit "server" collection keeps them from running in parallel with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// Release events 09 (roulette map) and 10 (roulette map with a boss), the SP challenge after an
// event play, and the old weekend and weekday events. The event's types 09 and 10 are read here from
// the answer below, the stand-in server answers their areas, stages, roulettes and plays
// (EventType09/…, EventType10/…).
[Collection("server")]
public class Events3Tests
{
	public Events3Tests(ServerFixture server) { }

	/// <summary>
	/// Types 9 and 10 are taken by number, matching the event_type values that MapEvent writes into
	/// its JSON.
	/// </summary>
	const EventTypeInfo.EVENT_TYPE MAP = (EventTypeInfo.EVENT_TYPE)9;
	const EventTypeInfo.EVENT_TYPE BOSS_MAP = (EventTypeInfo.EVENT_TYPE)10;
	/// <summary>
	/// EVENT_PATH comes from TestScene through the static using, so every type 9 page prefab is
	/// looked for under this folder.
	/// </summary>
	const string TYPE9_PATH = EVENT_PATH + "Event09/";
	/// <summary>
	/// This is the support-select page that roulette and boss stages are expected to reach before a
	/// play starts.
	/// </summary>
	const string SUPPORT_SELECT = ReleaseEventTypePageController.PATH_TOUR_ITEMS + "13_SupportSelect";

	// the stage a roulette was stopped on before, still on show until in_end
	static string Confirmed(string in_end)
	{
		// The quotes are single because this text is embedded as type 9's user_event_info in
		// MapEvent, which swaps the quotes for double ones. Roulette slot 2 carries music 102,
		// enemy 7, track 2 and clear type 5, which the roulette tests expect to see on the stage.
		// Only the stage's end_date varies between cases.
		return "{'roulette_stage_data':{'2':{'music':{'music_id':102,'enemy_id':7,'track_number':2,'text':'Song 102'},'challenge':{'clear_type':5,'text':'Full combo'}}},"
			+ "'m_event_tour_stage':{'event_stage_id':911,'event_area_id':91,'stage_name':'Stage 911','image_id':1,'end_date':'" + in_end + "'},"
			+ "'m_event_tour_area':{'event_area_id':91,'area_name':'Studio','open_flg':1}}";
	}

	// the event with its types 09 and 10 as EventManager/topOpen gives it
	static EventInfo MapEvent(bool in_boosters = false, string in_user9 = "{}", int in_bossFlag = 0)
	{
		// The boss part sets enemy_flag from in_bossFlag and enemy_gauge to 40, and its boss stage
		// 1099 plays music 101. The gacha item 901 has a count of 4. The booster block is appended
		// only when in_boosters is true, and it ties shop item 3 to type 9.
		string json = "{'event':{'event_id':5,'event_name':'Summer Live','close_date':'2099-12-31 23:59:59','event_gacha_id':1},"
			+ "'event_type_list':[{'event_type':9,'event_mode_id':23,'event_area_ids':[91],'user_score':500,'user_event_info':" + in_user9 + "},"
			+ "{'event_type':10,'event_area_ids':[101],'user_event_info':{'enemy_flag':" + in_bossFlag + ",'enemy_gauge':40,"
			+ "'enemy_info':{'enemy_id':7,'enemy_name':'Ghost'},'enemy_stage_info':{'event_enemy_stage_id':1099,'stage_name':'Boss','music_id':101}}}],"
			+ "'event_gacha_list':[{'event_gacha_id':1,'gacha_item_id':901,'start_date':'2026-01-01 00:00:00','end_date':'2099-12-31 23:59:59'}],"
			+ "'user_item_list':[{'item_id':901,'total_item_count':4}]"
			+ (in_boosters ? ",'event_booster_item':{'1':{'shop_data':{'shop_item_id':3,'event_type':9,'booster_type':1}}}" : "") + "}";
		EventInfo info = new EventInfo();
		// The quote swap has to happen before Dict parses the text, because JSON allows only
		// double quotes.
		info.SetTopOpenData(Dict(json.Replace('\'', '"')), false);
		return info;
	}

	/// <summary>
	/// A fresh GameObject is made for each call. When no messenger is given, a new Messenger is
	/// used. The gacha test passes a ReleaseEventController instead, so the gacha can open through
	/// that controller.
	/// </summary>
	static T Pages<T>(EventTypeInfo.EVENT_TYPE in_type, EventInfo in_info, int in_page, IReleaseEventTypePageMessage in_messenger = null) where T : ReleaseEventTypePageController
	{
		T pages = new GameObject("pages").AddComponent<T>();
		UpToMissingPrefab(() => pages.SetActive(in_type, in_info, Banner, in_page, 0, in_messenger ?? new Messenger()));
		return pages;
	}

	/// <summary>
	/// Only lines logged after linesFrom count, so windows from an earlier step of the same test
	/// can match. The lock guards the read of the shared log.
	/// </summary>
	static bool Window(string in_text) { lock (Debug.Lines) return Debug.Lines.Skip(linesFrom).Any(l => l.StartsWith("window: ") && l.Contains(in_text)); }

	// ---------------------------------------------------------------
	// the roulette map event
	// ---------------------------------------------------------------

	[Fact]
	public void MapPagesReadTheAreasAClosedAreaTellsThePointsLeftAndAnOpenOneShowsItsStages()
	{
		EventScene();
		EventInfo info = MapEvent();
		Event09_PageController pages = Pages<Event09_PageController>(MAP, info, (int)Event09_PageController.PageType.SELECT_AREA);
		Assert.True(RunUntil(() => Asked(TYPE9_PATH + "Event09_SelectArea")));
		EventTypeInfo map = info.event_types[9];
		// Only area 91 is listed in MapEvent, so areas 92 and 93 come from the area answer read
		// when the page opened.
		Assert.Equal(new[] { 91, 92, 93 }, map.event_area_ids);
		// Closed area 92 and id 0 both report 1500 points to go, while the open area 91 reports 0.
		Assert.Equal(new[] { 1500, 1500, 0 }, new[] { map.GetNextAreaReleasePoint(0), map.GetNextAreaReleasePoint(92), map.GetNextAreaReleasePoint(91) });

		Event09_SelectArea select = Make<Event09_SelectArea>(pages.gameObject);
		select.SetActive(pages);
		Assert.True(RunUntil(() => Asked(TYPE9_PATH + "Event09_AreaIcon")));
		// Selecting a closed area logs the points-left window instead of moving to stage
		// selection.
		UpToMissingPrefab(() => select.SendMessage("OnSelectArea", map.areaList[92]));
		Assert.True(Window("エリア開放まで\nあと[FFCC66]1500pt"));
		select.SendMessage("OnSelectArea", map.areaList[91]);
		Assert.True(RunUntil(() => Asked(TYPE9_PATH + "Event09_SelectStage")));
		// The two stages of area 91 are read in order with image ids 1 and 2.
		Assert.Equal(new[] { 1, 2 }, map.areaList[91].eventStageList.Values.Select(s => s.image_id));
	}

	/// <summary>
	/// Stage 912 costs 20 soundoll, as the modal's "-20" shows. A balance of 10 is short and logs a
	/// window, while 3000 is enough and opens the roulette question.
	/// </summary>
	[Theory]
	[InlineData(10, "サウンドルが足りません")]
	[InlineData(3000, "")]
	public void StageIsPlayedOnlyWithWhatItCostsAndAfterTheRouletteIsConfirmed(int soundoll, string window)
	{
		EventScene();
		UserData.soundoll = soundoll;
		EventInfo info = MapEvent();
		Event09_PageController pages = Pages<Event09_PageController>(MAP, info, (int)Event09_PageController.PageType.SELECT_STAGE);
		Assert.True(RunUntil(() => Asked(TYPE9_PATH + "Event09_SelectStage")));
		ReleaseEventStageInfo stage = info.event_types[9].areaList[91].eventStageList[912];
		Event09_SelectStage select = Make<Event09_SelectStage>(pages.gameObject);
		UpToMissingPrefab(() => select.SetActive(pages));
		// The count is taken just before the selection, so exactly one window or none is compared.
		int from = Debug.Lines.Count;
		UpToMissingPrefab(() => select.SendMessage("OnSelectStage", stage));
		Assert.Equal(window == "" ? new string[0] : new[] { "window: " + window }, Debug.Lines.Skip(from).Where(l => l.StartsWith("window: ")));
		// The roulette question is asked for only when no shortage window appeared.
		Assert.Equal(window == "", Asked(TYPE9_PATH + "Event09_CheckRouletteModal"));

		// the question before the roulette: a soundoll stage shows its price; OK counts once
		Event09_CheckRouletteModal modal = Make<Event09_CheckRouletteModal>();
		int ok = 0;
		modal.SetActive(stage, () => ok++, () => { });
		// This stage is paid in soundoll, so the soundoll cost is shown and the heart cost is
		// hidden.
		Assert.Equal(new[] { true, false }, new[] { modal.consumeSoundollObject.activeSelf, modal.consumeHeartObject.activeSelf });
		Assert.Equal("-20", modal.useSoundollLabel.text);
		modal.SendMessage("OnOKButton");
		modal.SendMessage("OnOKButton");
		// The second OK press is ignored, so the callback runs once.
		Assert.Equal(1, ok);
	}

	/// <summary>
	/// Type 9 goes to the booster select only when MapEvent added a booster. Otherwise type 9, and
	/// type 10 as tested, go straight to the support select.
	/// </summary>
	[Theory]
	[InlineData(9, false, SUPPORT_SELECT)]
	[InlineData(9, true, EVENT_PATH + "EventBooster/ReleaseEventBoosterSelect")]
	[InlineData(10, false, SUPPORT_SELECT)]
	public void RouletteTurnsForSongAndChallengeAndTheStageItStopsOnGoesToTheBoosterShopOrTheSupport(int type, bool boosters, string next)
	{
		EventScene();
		EventInfo info = MapEvent(boosters);
		// Stage 911 starts with only its id and image. The stop answer fills in the other fields
		// checked below.
		ReleaseEventStageInfo stage = new ReleaseEventStageInfo { id = 911, image_id = 1 };
		ReleaseEventTypePageController pages;
		Event09_RouletteStage page;
		if (type == 9)
		{
			Event09_PageController map = Pages<Event09_PageController>(MAP, info, (int)Event09_PageController.PageType.SELECT_AREA);
			map.selectStageInfo = stage;
			pages = map;
			page = Make<Event09_RouletteStage>(pages.gameObject);
		}
		else
		{
			Event10_PageController map = Pages<Event10_PageController>(BOSS_MAP, info, (int)Event10_PageController.PageType.SELECT_AREA);
			map.selectStageInfo = stage;
			pages = map;
			page = Make<Event10_RouletteStage>(pages.gameObject);
		}
		int from = Debug.Lines.Count;
		page.SetActive(pages);
		Assert.True(RunUntil(() => page.IsRouletteReady()));
		// The roulette spins for 120 frames before the stop button is pressed, and the stop
		// request is then given up to 300 frames.
		Engine.Run(120);
		page.roulette.SendMessage("OnStopButton");
		Assert.True(Engine.Run(() => Calls(from).Any(c => c.EndsWith("/stopStageRoulette")), 300));
		Assert.True(RunUntil(() => Asked(next)));
		Assert.Equal(new[] { "Song 102", "Full combo" }, new[] { page.roulette.rouletteMusic.labelText.text, page.roulette.rouletteChallenge.labelText.text });
		// The stopped stage takes music 102, boss 7, track 2, status 3 and clear type 5.
		Assert.Equal(new[] { 102, 7, 2, 3, 5 }, new[] { stage.music_id, stage.boss_id, stage.track_number, stage.stage_status, stage.clearType });
		// The D2 format pads the type, so type 9 calls "EventType09/getStageRoulette" and then
		// ".../stopStageRoulette". No other roulette call may appear between them.
		Assert.Equal(new[] { "getStageRoulette", "stopStageRoulette" }.Select(m => string.Format("EventType{0:D2}/", type) + m), Calls(from).Where(c => c.Contains("Roulette")));
	}

	/// <summary>
	/// With the first end the confirmed stage is still on show. With the second it has ended, and
	/// the pages open normally.
	/// </summary>
	[Theory]
	[InlineData("2099-12-31 23:59:59", true)]
	[InlineData("2026-01-02 00:00:00", false)]
	public void RouletteStoppedBeforeStartsThePagesOnItsStageWhileTheStageIsOnShow(string end, bool onShow)
	{
		EventScene();
		EventInfo info = MapEvent(false, Confirmed(end));
		Event09_UserInfo user = (Event09_UserInfo)info.event_types[9].userEventInfo;
		Event09_PageController pages = Pages<Event09_PageController>(MAP, info, (int)Event09_PageController.PageType.SELECT_AREA);
		// One step is enough for the pages to decide whether to fade to the confirmed stage.
		Engine.Step();
		Assert.Equal(onShow, Asked(EVENT_PATH + "Items/EventFade"));
		// The confirmed roulette is dropped once its stage's end has passed.
		Assert.Equal(onShow, user.confirmedRoulette != null);
		if (!onShow) return;
		// The pages hold the user's confirmed stage object itself.
		Assert.Same(user.confirmedStage, pages.selectStageInfo);

		// the roulette is shown stopped on its song and challenge, and nothing is asked again
		Event09_RouletteStage page = Make<Event09_RouletteStage>(pages.gameObject);
		int from = Debug.Lines.Count;
		page.SetActive(pages);
		Assert.True(RunUntil(() => Asked(SUPPORT_SELECT)));
		Assert.Equal(new[] { "Song 102", "Full combo" }, new[] { page.roulette.rouletteMusic.labelText.text, page.roulette.rouletteChallenge.labelText.text });
		Assert.Equal(new[] { 102, 3, 5 }, new[] { user.confirmedStage.music_id, user.confirmedStage.stage_status, user.confirmedStage.clearType });
		// Nothing is requested from the server: the song and challenge come from the confirmed
		// data read at top open.
		Assert.Empty(Calls(from));
	}

	/// <summary>
	/// Mode 23 has its own cut-in prefab, and mode 0 falls back to the common one.
	/// </summary>
	[Theory]
	[InlineData(23, TYPE9_PATH + "Event09_ExtraAreaRelease_201505First")]
	[InlineData(0, EVENT_PATH + "CommonEffect/ExtraAreaRelease_Common")]
	public void ExtraAreaOpeningPlaysItsCutInOnce(int mode, string cutIn)
	{
		EventScene();
		EventInfo info = MapEvent();
		EventTypeInfo map = info.event_types[9];
		map.event_mode_id = mode;
		// This area is being opened with open_flg 1 and open_type 2, so the icon plays the release
		// cut-in.
		EventAreaInfo extra = new EventAreaInfo(new Dictionary<string, object> { { "event_area_id", 93 }, { "area_name", "Rooftop" }, { "open_type", 2 }, { "open_flg", 1 } });
		Event09_AreaIcon icon = Make<Event09_AreaIcon>();
		icon.SetActive(extra, map, Banner, a => { });
		Assert.True(RunUntil(() => Asked(cutIn)));

		// the cut-in tells the icon when it ends: the opening is not shown again
		Event06_ExtraAreaReleaseBase cut = mode == 23 ? Make<Event09_ExtraAreaRelease_201505First>() : Make<ExtraAreaReleaseCommon>();
		// The finish callback sends OnExtraEffectFinished to the icon, and OnAnimationFinished is
		// what fires it. The icon then logs the area-opened window.
		cut.SetActive(() => UpToMissingPrefab(() => icon.SendMessage("OnExtraEffectFinished")), Banner, mode);
		cut.OnAnimationFinished();
		Assert.True(Window("Rooftopが開放されました。"));
		// After the effect, the area no longer asks for the open effect, so it is not replayed.
		Assert.False(extra.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN));

		// the April 2015 cut-in's swinging Shachos
		if (mode != 23) return;
		// The trigger asks for its swing prefab by joining the type 9 folder with its two path
		// constants.
		new GameObject("swings").AddComponent<ShachoSwingsTrigger>();
		Engine.Step();
		Assert.True(Asked(TYPE9_PATH + ShachoSwingsTrigger.PREFAB_ADD_201505FIRST_PATH + ShachoSwingsTrigger.PREFAB_SHACHO_SWINGS));
	}

	/// <summary>
	/// The stage type and area mode choose the exec: floor gives execEvent and sp_challenge gives
	/// execEventExtra. An EVENT_SP_CHALLENGE stage gives execEventExtraSp. A type 10 boss stage
	/// gives execEventSp, and a non-boss one gives execEvent.
	/// </summary>
	[Theory]
	[InlineData(9, StageInfoBase.STAGE_TYPE.POINT_RENEW, "floor", false, "EventType09/execEvent")]
	[InlineData(9, StageInfoBase.STAGE_TYPE.POINT_RENEW, "sp_challenge", false, "EventType09/execEventExtra")]
	[InlineData(9, StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE, "", false, "EventType09/execEventExtraSp")]
	[InlineData(10, StageInfoBase.STAGE_TYPE.BOSS_RENEW, "floor", false, "EventType10/execEvent")]
	[InlineData(10, StageInfoBase.STAGE_TYPE.BOSS_RENEW, "", true, "EventType10/execEventSp")]
	public void PlayOfAMapStageIsReportedByItsKindThenTheGameStarts(int type, StageInfoBase.STAGE_TYPE stageType, string mode, bool boss, string path)
	{
		EventScene();
		// PlayEventStage returns the log count taken before the play starts.
		int from = PlayEventStage(MapEvent(), type, stageType, mode, boss);
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		// Single fails if more than one server call was made before the game scene loaded.
		Assert.EndsWith(path, Calls(from).Single());
		// None of these plays chose a booster, so the list stays empty.
		Assert.Empty(SelectStageData.eventInfo.boosterSelectList);
	}

	// ---------------------------------------------------------------
	// the roulette map with a boss
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(0, (int)Event10_PageController.PageType.SELECT_AREA)]
	[InlineData(1, (int)Event10_PageController.PageType.BOSS_APPEAR)]
	public void BossMapShowsTheBossMeterAndOpensOnTheBossOnceItHasAppeared(int bossFlag, int firstPage)
	{
		// A boss flag of 0 keeps the pages on area selection, while 1 moves them straight to the
		// boss appearance page.
		EventScene();
		EventInfo info = MapEvent(false, "{}", bossFlag);
		Event10_PageController pages = Pages<Event10_PageController>(BOSS_MAP, info, (int)Event10_PageController.PageType.SELECT_AREA);
		Assert.True(Asked(EVENT_PATH + "Event10/Event10_HeaderBossMeter"));
		Assert.Equal(firstPage, pages.activePageId);

		Event10_HeaderBossMeter meter = Make<Event10_HeaderBossMeter>();
		// The warning is switched off first, so the check below shows that the meter itself turned
		// it on.
		meter.textureWarning.gameObject.SetActive(false);
		Event10_UserInfo user = (Event10_UserInfo)info.event_types[10].userEventInfo;
		meter.SetSctive(Banner, user.boss_gauge, user.bossAppearFlg);
		// A gauge of 40 fills the meter to 0.4. Once the boss has appeared, the meter is full
		// whatever the gauge.
		Assert.Equal(bossFlag == 0 ? 0.4f : 1f, meter.meter.spriteMeter.fillAmount, 3);
		Assert.Equal(bossFlag == 1, meter.textureWarning.gameObject.activeSelf);

		// the boss's stage is played through the support select
		pages.activePageId = (int)Event10_PageController.PageType.BOSS_APPEAR;
		Event10_StageBoss boss = Make<Event10_StageBoss>(pages.gameObject);
		boss.pageSequencer = pages;
		boss.OnQuestSelectButton(user.bossStage);
		Assert.True(RunUntil(() => Asked(SUPPORT_SELECT)));
		// The selection is the boss stage 1099 with music 101 from MapEvent.
		Assert.Equal(new[] { 1099, 101 }, new[] { pages.selectStageInfo.id, pages.selectStageInfo.music_id });
		Assert.Equal("Ghost", user.bossInfo.name);
	}

	[Fact]
	public void MapGachaButtonOpensTheEventGachaInThePagesPlace()
	{
		// The event screen is set up first so that it can be passed to Pages as the messenger.
		GameObject anchor = EventScene();
		ReleaseEventController screen = Make<ReleaseEventController>(anchor);
		screen.SetActive(Banner);
		Assert.True(RunUntil(() => Asked(EVENT_PATH + "Event01/Event01_TopButton")));
		EventInfo info = MapEvent();
		Event10_PageController pages = Pages<Event10_PageController>(BOSS_MAP, info, (int)Event10_PageController.PageType.SELECT_AREA, screen);
		Event10_SelectArea select = Make<Event10_SelectArea>(pages.gameObject);
		// The button's scale effect starts off, so the wait below shows that SetActive turned the
		// button on.
		select.mapGachaButton.buttonScale.enabled = false;
		select.SetActive(pages);
		Assert.True(RunUntil(() => select.mapGachaButton.buttonScale.enabled));
		UpToMissingPrefab(() => select.mapGachaButton.SendMessage("OnGachaButton"));
		// The event gacha panel is asked for through the screen, in place of the map pages.
		Assert.True(Asked(EVENT_PATH + "Event03/EventGachaPanel"));
	}

	// ---------------------------------------------------------------
	// the SP (double-up) challenge after an event play
	// ---------------------------------------------------------------

	static SpChallengeController SpChallenge()
	{
		// The challenge reads these statics, which describe a type 9 play of event 5.
		SelectStageData.event_id = 5;
		SelectStageData.event_type = 9;
		SelectStageData.eventInfo = MapEvent();
		SpChallengeController challenge = Make<SpChallengeController>();
		// Each tape gets two labels named "00_Text" and "01_Text" plus the text animation, which
		// the start effect runs.
		foreach (GameObject tape in new[] { challenge.startEffects.objectTopTexts, challenge.startEffects.objectBottomTexts })
		{
			for (int i = 0; i < 2; i++) new GameObject("0" + i + "_Text").AddComponent<UILabel>().transform.parent = tape.transform;
			tape.AddComponent<SpChallengeTapeTextAnimation>();
		}
		// These objects start hidden so the tests can wait for the challenge to show each of them.
		foreach (GameObject hidden in new[] { challenge.selectModal.objectTutorial, challenge.selectModal.objectModal, challenge.roulette.objectStopButton, challenge.roulette.gameObject })
			hidden.SetActive(false);
		return challenge;
	}

	// a play's result that earned the challenge, with the roulette the server answers for type 09
	static ResultEventInfo PlayResult()
	{
		// The file is the server's type 09 roulette answer, read from the test output folder. Only
		// its "data" part is handed to RouletteTextData.
		Dictionary<string, object> answer = Dict(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data/1/EventType09/getStageRoulette.json")));
		RouletteTextData roulette = new RouletteTextData();
		roulette.SetRouletteData((Dictionary<string, object>)answer["data"]);
		// A rate of 4 shows as the "4bai" sprite, and a score of 300 shows as the current points
		// on the question.
		ResultEventInfo result = new ResultEventInfo { roulette = roulette, challengeRate = 4 };
		result.scoreItems.playScpre = 300;
		return result;
	}

	[Fact]
	public void SpChallengeTakenTurnsItsRouletteAndGivesTheChallengeStage()
	{
		EventScene();
		SpChallengeController challenge = SpChallenge();
		StageInfoBase played = null;
		int challengeId = 0, closedPoint = 0;
		int from = Debug.Lines.Count;
		// The first callback receives the stage and challenge id to play. The second runs on
		// decline, and the third counts how often the points display closes.
		challenge.SetActive(PlayResult(), (s, c, d) => { played = s; challengeId = c; }, () => { }, () => closedPoint++);
		Assert.Equal("4bai", challenge.startEffects.spriteRate.spriteName);

		// the chance's effect, then the question with its tutorial the first time
		SpChallengeSelectModal modal = challenge.selectModal;
		// The start effect is given up to 600 frames before the tutorial shows.
		Assert.True(Engine.Run(() => modal.objectTutorial.activeSelf, 600));
		Assert.Equal("現在の獲得 : 300pt", modal.labelGetPoint.text);
		modal.SendMessage("OnTutorialOkButton");
		// Confirming the tutorial stores 5 under this key. The decline test sets the key
		// beforehand, so the tutorial is skipped there.
		Assert.Equal(5, PlayerPrefs.GetInt("T_EVENT2_5"));
		modal.SendMessage("OnOkButton");
		Assert.True(RunUntil(() => challenge.roulette.gameObject.activeSelf));
		// Accepting closes the points display exactly once before the roulette shows.
		Assert.Equal(1, closedPoint);

		// the roulette, stopped: the stage of its song and challenge
		Assert.True(RunUntil(() => challenge.roulette.objectStopButton.activeSelf));
		challenge.roulette.SendMessage("OnStopButton");
		Assert.True(Engine.Run(() => played != null, 400));
		// The challenge stage takes music 102, track 2 and clear type 5 from the roulette. Its
		// challenge id 12 and beat speed 2.5 also come from the answer file.
		Assert.Equal(new[] { 102, 2, 5 }, new[] { played.music_id, played.track_number, played.clearType });
		Assert.Equal(12, challengeId);
		Assert.Equal(2.5f, played.beat_speed, 3);
		// choiceSpChallenge is the first call after the challenge is set up.
		Assert.EndsWith("EventType09/choiceSpChallenge", Calls(from).First());
	}

	[Fact]
	public void SpChallengeDeclinedTakesTheUsersNewRankAndCloses()
	{
		EventScene();
		// With the key already holding 5, the tutorial is not shown and the question opens
		// directly.
		PlayerPrefs.SetInt("T_EVENT2_5", 5);
		SpChallengeController challenge = SpChallenge();
		bool cancelled = false;
		challenge.SetActive(PlayResult(), (s, c, d) => { }, () => cancelled = true, () => { });
		Assert.True(Engine.Run(() => challenge.selectModal.objectModal.activeSelf, 600));
		Assert.False(challenge.selectModal.objectTutorial.activeSelf);
		int from = Debug.Lines.Count;
		challenge.selectModal.SendMessage("OnCancelButton");
		Assert.True(RunUntil(() => cancelled));
		EventTypeInfo map = SelectStageData.eventInfo.event_types[9];
		// Declining re-reads the ranking, and the user's type 9 rank becomes 2 with a score of
		// 900.
		Assert.Equal(new[] { 2, 900 }, new[] { map.user_rank, map.user_score });
		// The call order is fixed: the choice is reported first, then the ranking is read.
		Assert.Equal(new[] { "EventType09/choiceSpChallenge", "Event/rankingData" }, Calls(from));
	}

	// ---------------------------------------------------------------
	// the old weekend and weekday events
	// ---------------------------------------------------------------

	static GameObject OldEvents()
	{
		GameObject anchor = EventScene();
		Event_Controller events = Make<Event_Controller>(anchor);
		// setActive asks for the event data object, and getEventData then fills the static weekend
		// and daily data before the event list prefab is asked for.
		UpToMissingPrefab(events.setActive);
		Assert.True(Asked(Def.PATH_D_CONNECT_OBJECTS + Def.PX_D_DAT_EVENT));
		Make<scene_Controller_EventDat>(events.gameObject).getEventData(events.gameObject);
		Assert.True(RunUntil(() => Asked(Def.PATH_EVENT_ITEMS + Def.PX_EVENT_LIST)));
		return events.gameObject;
	}

	[Fact]
	public void OldEventsAreReadAndTheirListOpensTheWeekendAndTheWeekdayPages()
	{
		GameObject events = OldEvents();
		// The weekend event has stages 3101 to 3103. The weekday event has boss 7 on its stage and
		// boss 8 on its extra stage.
		Assert.Equal(new[] { 3101, 3102, 3103 }, scene_Controller_EventDat.weekend.stage.Select(s => s.id));
		Assert.Equal(new[] { 7, 8 }, new[] { scene_Controller_EventDat.daily.stage.boss_id, scene_Controller_EventDat.daily.ex_stage.boss_id });
		Event_Controller_Top top = Make<Event_Controller_Top>(events);
		top.setActive();
		Assert.True(top.dailyItem.gameObject.activeSelf);
		UpToMissingPrefab(() => top.weekendItem.SendMessage("OnClick"));
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "811_Event_Info"));
		// Item 2 opens the rare difficulty page, while the weekend item opens the info page.
		UpToMissingPrefab(() => top.onPushEventItem(2));
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "821_Event_Rare_Difficult"));
	}

	[Fact]
	public void WeekendPageListsItsOpenStagesAndTakesTheOwnScoreBeforeTheBooster()
	{
		GameObject events = OldEvents();
		EventInfo_Weekend weekend = scene_Controller_EventDat.weekend;
		// Music 101 gets an mp3 name so the preview in onPushStart can play it.
		MusicData.musicList[101].mp3_name = "song_101";
		Event_Controller_Tp1_1_Info page = Make<Event_Controller_Tp1_1_Info>(events);
		UpToMissingPrefab(() => page.setActive(weekend));
		Assert.Equal("Weekend live", page.event_title_label.text);
		Assert.True(Asked("Prefabs/8_EventItems/Event1_List"));

		// a stage playable now, one later and one not listed
		Assert.Equal(new[] { true, true, false }, weekend.stage.Select(s => s.checkOpenFlg()));
		// Stage 0 can be touched, stage 1 is open but not yet touchable, and stage 2 is neither.
		Assert.Equal(new[] { true, false, false }, weekend.stage.Select(s => s.checkTouchFlg()));
		Event_MakeEvent1_List row = Make<Event_MakeEvent1_List>();
		// The row looks up a child named "Background" on the play button and greys it for the
		// untouchable stage.
		new GameObject("Background").AddComponent<UISprite>().transform.parent = row.play_Button.transform;
		// Five difficulty sprites are given. For stage 1 the fourth is on and the fifth is blank.
		row.difficults = Parts<UISprite>(5);
		row.setActive(1, "Band 1", weekend.stage[1], page.gameObject);
		Assert.Equal(Color.gray, row.play_Button.transform.Find("Background").GetComponent<UISprite>().color);
		Assert.Equal(new[] { "story_star_on", "story_star_blank" }, new[] { row.difficults[3].spriteName, row.difficults[4].spriteName });

		// the preview plays, the user's best on the stage is read, then the booster
		int from = Debug.Lines.Count;
		page.onPushStart(0);
		Assert.True(RunUntil(() => Asked("Prefabs/9_Booster/9_SkillBooster_Modal")));
		// The best score of 800000 comes from getStageRanking, which is the only call made before
		// the booster modal.
		Assert.Equal(800000, weekend.stage[0].max_score);
		Assert.EndsWith("quest/getStageRanking", Calls(from).Single());
	}

	[Fact]
	public void WeekdayPagesGoFromTheBossesToABandToItsMusicAndTheBooster()
	{
		GameObject events = OldEvents();
		// The enemy table gives enemy 7 an hp of 500 and enemy 8 the name Shade. The hard boss
		// label then reads HP:5,000.
		TestScene.WriteTable("MAST", "enemy", "{\"m_enemy\":[{\"enemy_id\":7,\"enemy_name\":\"Ghost\",\"hp\":500},{\"enemy_id\":8,\"enemy_name\":\"Shade\",\"hp\":900}]}");
		EventInfo_Daily daily = scene_Controller_EventDat.daily;
		Event_Controller_Tp2_1_difficult difficult = Make<Event_Controller_Tp2_1_difficult>(events);
		// weekStr is placed ahead of the fixed suffix in the header title.
		difficult.weekStr = "月";
		difficult.setActive(daily);
		Assert.Equal("月曜日イベント", difficult.header_title);
		Assert.Equal(new[] { "HP:5,000", "Shade" }, new[] { difficult.boss_hard.boss_hp.text, difficult.ex_boss_hard.boss_name.text });
		// The extra hard button opens the band page.
		UpToMissingPrefab(difficult.onPushEX_HARD);
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "822_Event_Rare_Band"));

		// the band page: the extra hard boss, a band's logo opens its music
		Event_Controller_Tp2_2_band bandPage = Make<Event_Controller_Tp2_2_band>(events);
		BandInfo band = BandData.bandList[1];
		// Band 1 has to be shown and open, with open_idx 1, before its logo is listed.
		band.disp_flg = band.open_flg = true;
		band.open_idx = 1;
		UpToMissingPrefab(() => bandPage.setActive(2, daily));
		// In mode 2 the page shows the extra hard boss and hides the hard boss info.
		Assert.False(bandPage.bossinfo.obj_hard.activeSelf);
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "BandLogo"));
		Event_MakeBandLogo logo = Make<Event_MakeBandLogo>();
		// The logo writes its band name into a child named "Label".
		new GameObject("Label").AddComponent<UILabel>().transform.parent = logo.transform;
		logo.setActivE(band, bandPage.gameObject);
		UpToMissingPrefab(logo.onPushButton);
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "823_Event_Music_Sel"));

		// the music page lists the quests' music; the one decided is played on the extra hard stage
		QuestData.questList[1] = new QuestInfo { id = 1, music_id = 101 };
		Event_Controller_Tp2_3_music musicPage = Make<Event_Controller_Tp2_3_music>(events);
		UpToMissingPrefab(() => musicPage.setActive(2, band, daily));
		Assert.Equal("Band 1", musicPage.bandName.text);
		Assert.True(Asked(Def.PATH_EVENT_ITEMS + "MusicButton"));
		// Music 102 gets an mp3 name before it is decided, so its preview can play. The decided id
		// is written into the extra hard stage.
		MusicData.musicList[102].mp3_name = "song_102";
		musicPage.onPushDecide(MusicData.musicList[102]);
		Assert.True(RunUntil(() => Asked("Prefabs/9_Booster/9_SkillBooster_Modal")));
		Assert.Equal(102, daily.ex_stage.music_id);
	}

	// ---------------------------------------------------------------
	// The deck page's start
	// ---------------------------------------------------------------

	// a Panel Mission roulette turns first, a closed stage tells its page, a type 09 stage goes to its
	// area's mode and a type 10 boss to its boss exec, whatever another event's play left
	[Theory]
	[InlineData(5, "2099-12-31 23:59:59", "EventType05/execEventRoulette")]
	[InlineData(9, "2026-01-02 00:00:00", null)]
	[InlineData(9, "2099-12-31 23:59:59", "EventType09/execEvent")]
	[InlineData(10, "2099-12-31 23:59:59", "EventType10/execEventSp")]
	public void DeckPageStartPlaysTheEventStageItsPagesChose(int type, string end, string exec)
	{
		EventScene();
		HoldDeckPage();
		// left by another event's play
		SelectStageData.area_mode = "sp_challenge";
		SelectStageData.isBossStage = false;
		EventInfo info = type == 5 ? ReadEvent() : MapEvent();
		ReleaseEventTypePageController pages;
		if (type == 5)
		{
			Event05_PageController panel = Pages<Event05_PageController>(EventTypeInfo.EVENT_TYPE.PANEL_MISSION, info, 1);
			// Piece 2 of the panel is the one played.
			panel.selectPanelPieceInfo = ((Event05_UserInfo)info.event_types[5].userEventInfo).panelInfo.pieceList[2];
			panel.NextSequence((int)Event05_PageController.PageType.SELECT_SUPPORT);
			Assert.True(RunUntil(() => Asked(SUPPORT_SELECT)));
			pages = panel;
		}
		else if (type == 9)
		{
			Event09_PageController map = Pages<Event09_PageController>(MAP, info, (int)Event09_PageController.PageType.SELECT_STAGE);
			Assert.True(RunUntil(() => Asked(TYPE9_PATH + "Event09_SelectStage")));
			ReleaseEventStageInfo stage = info.event_types[9].areaList[91].eventStageList[911];
			stage.music_id = 101;
			// The stage's end decides the outcome: the first end makes it closed and logs a
			// window, while the second lets it play.
			stage.end_date = DateTime.Parse(end);
			map.selectStageInfo = stage;
			pages = map;
		}
		else
		{
			Event10_PageController map = Pages<Event10_PageController>(BOSS_MAP, info, (int)Event10_PageController.PageType.SELECT_AREA);
			map.selectStageInfo = ((Event10_UserInfo)info.event_types[10].userEventInfo).bossStage;
			pages = map;
		}
		int from = Debug.Lines.Count;
		// A support is chosen before start, as the support select would do.
		pages.SendMessage("OnSelectSupport", new SupportInfo());
		UpToMissingPrefab(() => pages.activePage.SendMessage("OnPushStartButton"));
		Assert.Equal(exec == null, Window("配信期間が終了しています。"));
		// A closed stage makes no call, and a Panel Mission stage makes none until its roulette
		// stops.
		if (exec == null || type == 5) Assert.Empty(Calls(from));
		if (type == 5)
		{
			// The fade is asked for first, and stopping the roulette then starts the play.
			Assert.True(Asked(EVENT_PATH + "Items/EventFade"));
			((Event05_PageController)pages).OnStopRoulette();
		}
		Resources.Held.Clear();
		if (exec == null) return;
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		// Exactly one call is made, the exec for the chosen stage, even though the statics held
		// another event's mode.
		Assert.Equal(new[] { exec }, Calls(from));
	}
}
