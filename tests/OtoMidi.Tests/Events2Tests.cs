/*
 * Drives event types 6, 7 and 8 through their page controllers, sliders, cut-ins and effects, and
 * also checks their play requests. Each test calls Anchor, which builds the event scene and
 * empties Resources.Held. It then Holds the prefabs its flow needs, runs frames with RunUntil or
 * Engine.Run, and checks page changes, server calls from Calls(from) and window text from Said.
 * Dispose empties Held again after each test, so held prefabs never carry over to the next test.
 * Spawn builds effect parts with their settings applied before the copy is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// Release events 06-08 and the floor sliders. A test puts the pages and parts a flow asks for in
// Resources.Held (Hold) and drives the flow through them; where a flow asks for one it does not hold,
// the request is checked. The stand-in server's event (EventManager/topOpen) has the floor type 6 in a
// Christmas mode, the season type 7 with its boss gauge and the anime tie-in type 8.
[Collection("server")]
public class Events2Tests : IDisposable
{
	/// <summary>
	/// Asking for the ServerFixture makes xUnit build the collection's fixture; the instance is not
	/// kept.
	/// </summary>
	public Events2Tests(ServerFixture server) { }

	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so this runs after
	/// every test.
	/// </summary>
	public void Dispose() { Resources.Held.Clear(); }

	/// <summary>
	/// This is the common message window's path, which tests Hold so that window text reaches the
	/// log checked by Said.
	/// </summary>
	const string MESSAGE_MODAL = common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL;

	static GameObject Anchor()
	{
		GameObject anchor = EventScene();
		// Held is emptied after the scene is built, so each test starts with only the prefabs it
		// Holds itself.
		Resources.Held.Clear();
		return anchor;
	}

	// a part made from its prefab: its Awake sees what setup gave it
	static T Spawn<T>(Action<T> setup) where T : Component
	{
		// The part is made on Shelf() and setup changes that object, not the copy. Instantiate
		// carries the settings over, and the returned copy is the one the test checks.
		T prefab = Make<T>(Shelf());
		setup(prefab);
		return UnityEngine.Object.Instantiate(prefab);
	}

	static EventAreaInfo Area(int id, int openType, int open, int clear)
	{
		// The flags are 0 or 1, and area_name is made from the id, for example "Area 62".
		return new EventAreaInfo(new Dictionary<string, object> { { "event_area_id", id }, { "area_name", "Area " + id }, { "open_type", openType }, { "open_flg", open }, { "clear_flg", clear } });
	}

	// ---------------------------------------------------------------
	// the seasonal floor event and its area slider
	// ---------------------------------------------------------------

	[Fact]
	public void FloorPagesShowTheNewlyOpenedExtraAreaWithItsCutInOnceThenTheChosenAreasStages()
	{
		Anchor();
		EventInfo info = ReadEvent();
		// The event read has id 5, which counts as a Christmas event, so the Christmas cut-in is
		// the one held.
		Assert.True(EventInfo.IsChristmas(5));
		string floor = EVENT_PATH + "Event06/";
		Hold<Event06_AreaSelect>(floor + "Event06_AreaSelect");
		Hold<Event06_AreaSlider>(floor + "Event06_AreaSlider");
		Hold<Event06_AreaSliderEntity>(floor + "Event06_AreaSliderEntity");
		Hold<Event06_AreaSliderEntityExtra>(floor + "Event06_AreaSliderEntityExtra");
		Hold<Event06_ExtraAreaRelease_Christmas>(floor + "Event06_ExtraAreaRelease_Christmas");
		Hold<TweenScale>(floor + "Event06_AreaOpenEffect").gameObject.AddComponent<TweenAlpha>();
		Hold<UISprite>("Prefabs/C_CommonItems/PagingMark");
		Hold<message_Controller>(MESSAGE_MODAL);

		Event06_PageController pages = new GameObject("pages").AddComponent<Event06_PageController>();
		pages.SetActive((EventTypeInfo.EVENT_TYPE)6, info, Banner, (int)Event06_PageController.PageType.SELECT_AREA, 0, new Messenger());
		Assert.True(RunUntil(() => pages.activePage is Event06_AreaSelect));
		Event06_AreaSlider slider = pages.activePage.GetComponentInChildren<Event06_AreaSlider>();
		Event06_AreaSliderEntityExtra extra = slider.GetComponentInChildren<Event06_AreaSliderEntityExtra>();
		// Area 62 is the extra area in the type-6 data.
		EventAreaInfo sleigh = info.event_types[6].areaList[62];

		// the extra area has just opened: the slider shows it, untouchable under its Christmas cut-in
		Assert.Equal(1, slider.GetSliderActiveIndex());
		Assert.True(extra.touchCutObject.activeSelf);
		Event06_ExtraAreaRelease_Christmas cutIn = ObjectManager.Instance.MainAnchor.GetComponentInChildren<Event06_ExtraAreaRelease_Christmas>();
		int from = Debug.Lines.Count;
		// The end of the cut-in opens the release message, lifts the touch cover, and clears the
		// area's OPEN effect so the cut-in is not played again.
		cutIn.OnAnimationFinished();
		Assert.True(Said(from, "window: Sleighが開放されました。"));
		Assert.False(extra.touchCutObject.activeSelf);
		Assert.False(sleigh.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN));

		// the area chosen opens with its effect, its stages are read and its stage page follows
		from = Debug.Lines.Count;
		// The pages wait for the open effect: the extra entity's scale tween must run before the
		// stage page prefab is asked for.
		slider.SendMessage("OnAreaSelectButton");
		Assert.True(RunUntil(() => extra.tweenScale.enabled));
		Assert.True(RunUntil(() => Asked(floor + Event06_StageSelect.PREFAB_NAME)));
		Assert.Equal(62, pages.selectAreaId);
		Assert.True(Asked(floor + "Event06_AreaOpenEffect"));
		// Exactly one server call is made, for the chosen area's stage list, which fills stages
		// 611 and 621.
		Assert.Equal(new[] { "EventType06/getStageList" }, Calls(from));
		Assert.Equal(new[] { 611, 621 }, sleigh.eventStageList.Keys);
	}

	[Theory]
	[InlineData(11, "Event06_ExtraAreaRelease_NewYear")]
	[InlineData(13, "Event06_ExtraAreaRelease_Valentine")]
	[InlineData(15, "Event06_ExtraAreaRelease_WhiteDay")]
	[InlineData(20, "Event06_ExtraAreaRelease_201504First")]
	public void ExtraAreaOpeningPlaysTheCutInOfTheEventsSeason(int mode, string cutIn)
	{
		Anchor();
		Event06_AreaSliderEntityExtra extra = Make<Event06_AreaSliderEntityExtra>();
		// The mode picks the cut-in prefab: 11 New Year, 13 Valentine, 15 White Day and 20 the
		// 201504First one.
		UpToMissingPrefab(() => extra.SetActive(null, null, Area(62, 2, 1, 0), Banner, new EventAreaInfo[0], mode));
		Assert.True(Asked(EVENT_PATH + "Event06/" + cutIn));
	}

	[Fact]
	public void CutInsMoveTheirPartsAsTheirAnimationsAsk()
	{
		Anchor();
		Event06_ExtraAreaRelease_Christmas christmas = Make<Event06_ExtraAreaRelease_Christmas>();
		// A maxEnergy of 0.5 lets the emitter end within the 40 frames run below, after which the
		// test expects it to be gone.
		christmas.particleEmitter.maxEnergy = 0.5f;
		christmas.particleEmitter.gameObject.SetActive(false);
		// Stopping the Santa trail turns its emission off, and the middle of the animation turns
		// the emitter's object on.
		christmas.OnParticalSantaLocusStop();
		Assert.False(christmas.particleSantaLocus.emit);
		christmas.OnAnimationMiddle();
		Assert.True(christmas.particleEmitter.gameObject.activeSelf);
		Engine.Run(40);
		Assert.True(christmas.particleEmitter == null);

		// the president's face turns down to its last frame and back up
		Event06_ExtraAreaRelease_NewYear newYear = Make<Event06_ExtraAreaRelease_NewYear>();
		newYear.SetActive(null, Banner, Event06_PageController.MODE_NEW_YEAR_01);
		// The face steps down at 0.01 per frame; after 30 frames it rests on frame 15, and going
		// up returns it to frame 01.
		newYear.OnStartShachoFaceAnimation_Down(0.01f);
		Engine.Run(30);
		Assert.Equal("event06_shacho_face15", newYear.spriteShachoFace.spriteName);
		newYear.OnStartShachoFaceAnimation_Up(0.01f);
		Engine.Run(30);
		Assert.Equal("event06_shacho_face01", newYear.spriteShachoFace.spriteName);

		// the White Day message is written out with its sparkle running along it
		Event06_ExtraAreaRelease_WhiteDay whiteDay = Make<Event06_ExtraAreaRelease_WhiteDay>();
		// The message is scaled to 200 wide. Once it has been written out, its fill is 1 and the
		// sparkle's positioner stands at x 200 with emission stopped.
		whiteDay.spriteMessage.transform.localScale = new Vector3(200f, 40f, 1f);
		whiteDay.OnAppearMessageEffect(0.5f);
		Engine.Run(3);
		Assert.True(whiteDay.messageEffectEmitter.emit);
		Engine.Run(40);
		Assert.Equal(1f, whiteDay.spriteMessage.fillAmount);
		Assert.Equal(200f, whiteDay.messageEffectPositioner.localPosition.x);
		Assert.False(whiteDay.messageEffectEmitter.emit);
	}

	[Fact]
	public void ChristmasExtraAreaIsDecoratedForEachNewlyClearedAreaThenThatAreaIsShown()
	{
		Anchor();
		string floor = EVENT_PATH + "Event06/";
		Hold<Event06_AreaSliderEntity>(floor + "Event06_AreaSliderEntity");
		Hold<Event06_AreaSliderEntityExtra>(floor + "Event06_AreaSliderEntityExtra");
		Event06_ExtraAreaDecorate decorate = Hold<Event06_ExtraAreaDecorate>(floor + Event06_ExtraAreaDecorate.PREFAB_NAME);
		// A fade of 0.5 lets the decoration finish well inside the 400 frames allowed below.
		decorate.tweenAlpha.duration = 0.5f;
		Hold<UISprite>("Prefabs/C_CommonItems/PagingMark");
		Hold<message_Controller>(MESSAGE_MODAL);
		// Area 61 is open and cleared, and area 62 is the extra area, still shut (open 0, clear
		// 0).
		EventAreaInfo tree = Area(61, 1, 1, 1);
		Event06_AreaSlider slider = Make<Event06_AreaSlider>();
		slider.SetActive(null, Event06_PageController.MODE_CHRISTMAS_01, new[] { tree, Area(62, 2, 0, 0) }, Banner);
		Event06_AreaSliderEntityExtra extra = slider.GetComponentInChildren<Event06_AreaSliderEntityExtra>();
		// The slider starts on the extra area, at index 1, covered.
		Assert.Equal(1, slider.GetSliderActiveIndex());
		Assert.True(extra.touchCutObject.activeSelf);
		// the extra area is still shut: choosing it tells how it opens
		int from = Debug.Lines.Count;
		slider.SendMessage("OnAreaSelectButton");
		Assert.True(Said(from, "window: 他のエリア内のステージをすべてクリアすると"));

		// the decoration of the cleared tree fades in once its picture has come, then the slider goes to the tree
		Event06_ExtraAreaDecorate shown = extra.parentEffect.GetComponentInChildren<Event06_ExtraAreaDecorate>();
		// The decoration is named after the cleared area's id, 61.
		Assert.Equal("ExtraAreaDecorate_61", shown.name);
		Assert.True(RunUntil(() => shown.texture.mainTexture != null));
		// The fade starts from 0.01 once the picture has loaded.
		Assert.Equal(0.01f, shown.texture.alpha, 3);
		// Engine.Run gives up to 400 frames for the slider to move back to the tree at index 0.
		Assert.True(Engine.Run(() => slider.GetSliderActiveIndex() == 0, 400));
		Assert.False(extra.touchCutObject.activeSelf);
		// Once shown, the tree's CLEAR effect is cleared.
		Assert.False(tree.IsPlayAreaEffect(EventAreaInfo.AreaState.CLEAR));
	}

	[Fact]
	public void PopcornSparksAndSantaTrailFollowTheirSettings()
	{
		Anchor();
		Hold<Event06_PopcornEffect>(EVENT_PATH + "Event06/" + Event06_PopcornEffect.PREFAB_NAME);
		Event06_PopcornEffectEmitter emitter = Spawn<Event06_PopcornEffectEmitter>(e =>
		{
			e.spriteNameList = new List<string> { "popcorn" };
			// Two popcorns are made in one shot. Power is fixed at (1, 2) and gravity at 0.5. Each
			// starts at depth 3 and gets 10 added when it falls.
			e.emitCount = 2; e.shotCount = 1; e.emitInterval = 0.05f; e.emitterLifespan = 0.1f; e.lifespan = 0.5f;
			e.minPower = e.maxPower = new Vector2(1f, 2f); e.gravity = 0.5f; e.depth = 3; e.fallDepthAdd = 10;
		});
		Engine.Run(5);
		List<Event06_PopcornEffect> popcorns = emitter.GetComponentsInChildren<Event06_PopcornEffect>(true).ToList();
		// Both popcorns exist after 5 frames, but only one of them is enabled.
		Assert.Equal(2, popcorns.Count);
		Event06_PopcornEffect popcorn = popcorns.Single(p => p.IsEnable());
		Assert.Equal(new[] { "popcorn", "3" }, new[] { popcorn.sprite.spriteName, popcorn.sprite.depth.ToString() });
		// it rises, then falls in front, and is put away at the end of its life; the emitter has stopped
		Engine.Run(6);
		// The fall raises the depth from 3 to 3 + 10 = 13.
		Assert.Equal(13, popcorn.sprite.depth);
		Engine.Run(60);
		// After 60 frames the lifespan of 0.5 and the emitter's life of 0.1 are both over.
		Assert.DoesNotContain(popcorns, p => p.IsEnable() || p.gameObject.activeSelf);

		// a spark flies once from beside Santa, at his scale
		Event06_SparkEffect spark = Spawn<Event06_SparkEffect>(s =>
		{
			// Santa stands at (100, 50) with scale 2, and the spark is offset by (10, 0).
			s.transformSanta.localPosition = new Vector3(100f, 50f, 0f);
			s.transformSanta.localScale = new Vector3(2f, 2f, 1f);
			s.addPostion = new Vector2(10f, 0f);
			s.isPlayOnce = true; s.minTime = s.maxTime = 0.2f;
			s.minStartScale = s.maxStartScale = 1f; s.minEndScale = s.maxEndScale = 0.5f; s.minAlpha = s.maxAlpha = 1f;
		});
		Engine.Run(2);
		// The spark starts at 100 + 10 = 110 on x at Santa's scale of 2, and its alpha is 0 once
		// its time of 0.2 has passed.
		Assert.Equal(new Vector3(110f, 50f, 0f), spark.transform.localPosition);
		Assert.Equal(2f, spark.transform.localScale.x);
		Engine.Run(60);
		Assert.Equal(0f, spark.animationImage.alpha);

		// the trail's particles grow and shrink with Santa, never below a fifth
		Event06_SantaLocus trail = Spawn<Event06_SantaLocus>(s => { s.particleEmitter.minSize = 2f; s.particleEmitter.maxSize = 4f; });
		trail.parent.localScale = new Vector3(0.1f, 0.1f, 1f);
		Engine.Run(1);
		// At scale 0.1 the sizes 2 and 4 stop at a fifth, giving 0.4 and 0.8.
		Assert.Equal(new[] { 0.4f, 0.8f }, new[] { trail.particleEmitter.minSize, trail.particleEmitter.maxSize });
		trail.parent.localScale = new Vector3(3f, 1f, 1f);
		Engine.Run(1);
		// With a parent scale of x 3, y 1, the sizes come to 4 and 8, twice their base.
		Assert.Equal(new[] { 4f, 8f }, new[] { trail.particleEmitter.minSize, trail.particleEmitter.maxSize });
	}

	[Fact]
	public void ExtraAreaUnlockedCutInLoadsItsPicturesInTurnThenPlays()
	{
		Anchor();
		ExtraAreaReleaseCommon cutIn = Make<ExtraAreaReleaseCommon>();
		// The waits end on the balloon, the last picture, after which each of the five textures
		// carries the name of its constant.
		cutIn.SetActive(null, Banner, 0);
		Assert.True(RunUntil(() => cutIn.lblBalloon.mainTexture != null));
		Assert.Equal(new[] { ExtraAreaReleaseCommon.TITLE_BOARD_IMAGE, ExtraAreaReleaseCommon.CHARA_BASE_IMAGE, ExtraAreaReleaseCommon.CHARA_FACE01_IMAGE, ExtraAreaReleaseCommon.CHARA_FACE02_IMAGE, ExtraAreaReleaseCommon.BALLOON_IMAGE },
			new[] { cutIn.lblTitleBoard, cutIn.lblCharaBase, cutIn.lblCharaFaceBefore, cutIn.lblCharaFaceAfter, cutIn.lblBalloon }.Select(t => t.mainTexture.name));
	}

	// ---------------------------------------------------------------
	// the season event with a boss
	// ---------------------------------------------------------------

	[Fact]
	public void SeasonPagesOpenANewlyClearedAreaWithItsEpisodeThenShowTheOpenAreasAndTheBossGauge()
	{
		Anchor();
		EventInfo info = ReadEvent();
		string season = EVENT_PATH + "Event07/";
		// The area list's parent gets a UIGrid for the area buttons to be laid out in.
		Hold<Event07_AreaSelect>(season + Event07_AreaSelect.PREFAB_NAME).objectParentSelectList.AddComponent<UIGrid>();
		Hold<Event07_AreaButton>(season + Event07_AreaButton.PREFAB_NAME);
		Hold<Event07_StageSelect>(season + Event07_StageSelect.PREFAB_NAME);
		Hold<EventEpisodeModal>(EVENT_PATH + "Items/EventEpisodeModal");
		Hold<CreateEventGachaBanner>(EVENT_PATH + "Items/EventGachaBanner");

		// the rooftop has just been cleared: the pages go straight to its stages and its episode, once
		Messenger messenger = new Messenger();
		Event07_PageController pages = new GameObject("pages").AddComponent<Event07_PageController>();
		// The pages are asked for the area page, but a newly cleared area sends them to area 73's
		// stages instead.
		pages.SetActive((EventTypeInfo.EVENT_TYPE)7, info, Banner, (int)Event07_PageController.PageType.SELECT_AREA, 0, messenger);
		Assert.True(RunUntil(() => pages.activePage is Event07_StageSelect));
		Event07_StageSelect stages = (Event07_StageSelect)pages.activePage;
		Assert.Equal(73, pages.selectAreaId);
		// The boss gauge shows 0.6 on both the stage and the area page.
		Assert.Equal(0.6f, stages.bossMeter.spriteMeter.fillAmount, 3);
		Assert.Equal("On the roof", stages.GetComponentInChildren<EventEpisodeModal>().labelTitle.text);
		// After the episode is shown, area 73's CLEAR effect is cleared, so it is not shown a
		// second time.
		Assert.False(info.event_types[7].areaList[73].IsPlayAreaEffect(EventAreaInfo.AreaState.CLEAR));

		// back on the area page: the gauge, the rank, the gacha banner and a button for each open area
		pages.SendMessage("OnPageBackButton");
		Assert.True(RunUntil(() => pages.activePage is Event07_AreaSelect));
		Event07_AreaSelect select = (Event07_AreaSelect)pages.activePage;
		Assert.Equal(0.6f, select.bossMeter.spriteMeter.fillAmount, 3);
		// The area page shows the user's rank 5 and 300 points.
		Assert.Equal(new[] { "5", "300" }, new[] { select.labelUserRank.text, select.labelUserPoint.text });
		Event07_AreaButton[] buttons = select.objectParentSelectList.GetComponentsInChildren<Event07_AreaButton>();
		// Buttons are made for areas 71 and 73 only, named 00_ and 02_; there is no 01_ button.
		Assert.Equal(new[] { "00_AreaButton_71", "02_AreaButton_73" }, buttons.Select(b => b.name));
		// the station shows the points it still needs once its picture has come
		Assert.True(RunUntil(() => buttons[0].labelAreaName.text == "Station"));
		// The station's labels are filled only once its picture has come, so the test waits for
		// its name first. It then shows 700 points still to clear, with the play text shown.
		Assert.Equal("700", buttons[0].labelClearPoint.text);
		Assert.True(buttons[0].objectPlayText.activeSelf);

		CreateEventGachaBanner gacha = select.objectParentGachaBanner.GetComponentInChildren<CreateEventGachaBanner>();
		gacha.SendMessage("OnPushBanner");
		// Pushing the gacha banner sends "gacha" to the messenger.
		Assert.Equal(new[] { "gacha" }, messenger.got);

		buttons[0].SendMessage("OnSelectArea");
		Assert.True(RunUntil(() => pages.activePage is Event07_StageSelect && pages.selectAreaId == 71));
		// Choosing the station reads its stages, giving stage 711.
		Assert.Equal(new[] { 711 }, info.event_types[7].areaList[71].eventStageList.Keys);
	}

	[Fact]
	public void OnceTheBossHasAppearedSeasonPagesOpenOnTheBossPageAndPlayItsStage()
	{
		Anchor();
		EventInfo info = ReadEvent();
		// The event's gacha data is emptied before the pages are opened.
		info.eventGachaData.Clear();
		Assert.False(info.bossAppearFlg);
		// the event read again after a play: the season type's boss has appeared
		info.SetTopOpenData(new Dictionary<string, object> { { "event_type_list", new List<object> { new Dictionary<string, object> {
			{ "event_type", 7 },
			{ "user_event_info", new Dictionary<string, object> { { "enemy_flag", 1 }, { "enemy_info", new Dictionary<string, object> { { "enemy_id", 8 } } },
				{ "enemy_stage_info", new Dictionary<string, object> { { "event_enemy_stage_id", 702 }, { "music_id", 102 } } } } } } } } }, true);
		Assert.True(info.bossAppearFlg);
		Assert.Equal(8, info.appearBossID);
		Hold<Event07_StageBoss>(EVENT_PATH + "Event07/" + Event07_StageBoss.PREFAB_NAME);

		Messenger messenger = new Messenger();
		Event07_PageController pages = new GameObject("pages").AddComponent<Event07_PageController>();
		int from = Debug.Lines.Count;
		pages.SetActive((EventTypeInfo.EVENT_TYPE)7, info, Banner, (int)Event07_PageController.PageType.SELECT_AREA, 0, messenger);
		Assert.True(RunUntil(() => pages.activePage is Event07_StageBoss));
		// The boss page opens from the data already read, without any EventType07 call.
		Assert.DoesNotContain(Calls(from), c => c.StartsWith("EventType07/"));

		ReleaseEventStageInfo boss = ((Event07_UserInfo)info.event_types[7].userEventInfo).bossStage;
		UpToMissingPrefab(() => ((Event07_StageBoss)pages.activePage).OnQuestSelectButton(boss));
		Assert.True(Asked(ReleaseEventTypePageController.PATH_TOUR_ITEMS + "13_SupportSelect"));
		Assert.Equal((EventTypeInfo.EVENT_TYPE)7, boss.event_type);
		HoldDeckPage();
		// Choosing a support after the boss stage marks the play as a boss stage.
		pages.SendMessage("OnSelectSupport", new SupportInfo());
		Assert.True(SelectStageData.isBossStage);

		// with the boss out there is no area page to go back to
		pages.activePage = null;
		pages.SendMessage("OnPageBackButton");
		Assert.Equal(new[] { "exit" }, messenger.got);
	}

	// ---------------------------------------------------------------
	// each event's play request
	// ---------------------------------------------------------------

	[Theory]
	[InlineData(6, StageInfoBase.STAGE_TYPE.EVENT, "floor", "EventType06/execEvent")]
	[InlineData(6, StageInfoBase.STAGE_TYPE.EVENT, "sp_challenge", "EventType06/execEventExtra")]
	[InlineData(6, StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE, "", "EventType06/execEventExtraSp")]
	[InlineData(7, StageInfoBase.STAGE_TYPE.EVENT, "", "EventType07/execEvent")]
	[InlineData(7, StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR, "", "EventType07/execEventSp")]
	[InlineData(8, StageInfoBase.STAGE_TYPE.ANIME_ONAIR, "", "EventType08/execEvent")]
	public void PlayOfAnEventStageIsReportedByItsTypeThenTheGameStarts(int eventType, StageInfoBase.STAGE_TYPE stageType, string mode, string path)
	{
		Anchor();
		int from = PlayEventStage(new EventInfo(), eventType, stageType, mode, stageType == StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR);
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		// The play makes this one server call and no other.
		Assert.Equal(new[] { path }, Calls(from));
		// the boosters bought go with the floor and season plays and are then cleared
		Assert.Equal(eventType == 8 ? 1 : 0, SelectStageData.eventInfo.boosterSelectList.Count);
	}

	// ---------------------------------------------------------------
	// the anime tie-in event
	// ---------------------------------------------------------------

	[Fact]
	public void AnimePagesReadTheirEventDataAndGoFromTheBasePageToAnAreasStagesAndBackToTheEventScreen()
	{
		GameObject anchor = Anchor();
		string anime = EVENT_PATH + "Event08/";
		Hold<Event08_PageController>(anime + "Event08_PageController");
		Hold<Event08_BasePage>(anime + Event08_BasePage.PREFAB_NAME);
		Hold<Event08_SelectArea>(anime + Event08_SelectArea.PREFAB_NAME);
		Hold<Event08_SelectStage>(anime + Event08_SelectStage.PREFAB_NAME);
		ReleaseEventController screen = Make<ReleaseEventController>(anchor);
		screen.SetActive(Banner);
		// The top page is built before the type-8 button is chosen.
		Assert.True(RunUntil(() => screen.activeObject != null && screen.activeObject.name == "EventTop"));

		int from = Debug.Lines.Count;
		// The type-8 button loads the held Event08_PageController and reads the event data with a
		// single call.
		screen.OnSelectTopEventButton(new EventTypeInfo(new Dictionary<string, object> { { "event_type", 8 } }));
		Event08_PageController pages = screen.activeObject.GetComponent<Event08_PageController>();
		Assert.True(RunUntil(() => pages.activePage is Event08_SelectArea));
		Assert.Equal(new[] { "EventType08/getEventData" }, Calls(from));
		Event08_BasePage basePage = pages.GetComponentInChildren<Event08_BasePage>();
		// The base page's title and the pages' event name both come from that read.
		Assert.Equal(new[] { "Anime Week", "Anime Week" }, new[] { basePage.labelTitle.text, pages.eventInfo.event_name });
		// The time-limit label starts with "あと", followed by the time left.
		Assert.StartsWith("あと", basePage.labelTimeLimit.text);
		Event08_AreaInfo episode = pages.animeEventInfo.areaList[81];
		// Area 81 has sort id 1, its area text, and the single stage 811.
		Assert.Equal(new object[] { 1, "The opening", 811 }, new object[] { episode.sort_id, episode.tour_area_text, episode.eventStageList.Keys.Single() });

		// an area's button shows its song; the area chosen opens its stage page, and a stage the support page
		Event08_AreaButton button = Make<Event08_AreaButton>();
		EventAreaInfo chosen = null;
		// The area button is given the area and a callback. Pushing it hands the area to the
		// callback, and the test then passes that area on to the area page.
		button.SetActive(null, episode, a => chosen = a);
		// The button shows the jacket, band and song of music 102.
		Assert.Equal(new[] { "jacket_102", "Band 1", "Song 102" }, new[] { button.spriteJacket.spriteName, button.labelBandName.text, button.labelMusicName.text });
		button.SendMessage("OnSelectArea");
		pages.activePage.SendMessage("OnSelectArea", chosen);
		Assert.True(RunUntil(() => pages.activePage is Event08_SelectStage));
		Assert.Same(episode, pages.selectAreaInfo);
		ReleaseEventStageInfo stage = episode.eventStageList[811];
		((Event08_SelectStage)pages.activePage).OnQuestSelectButton(stage);
		Assert.True(RunUntil(() => Asked(ReleaseEventTypePageController.PATH_TOUR_ITEMS + "13_SupportSelect")));
		Assert.Equal((EventTypeInfo.EVENT_TYPE)8, stage.event_type);

		// back to the area page, then out: the event screen reads the event again and shows its top
		pages.NextSequence((int)Event08_PageController.PageType.SELECT_AREA);
		Engine.Run(2);
		from = Debug.Lines.Count;
		pages.SendMessage("OnPageBackButton");
		Assert.True(RunUntil(() => screen.activeObject != null && screen.activeObject.name == "EventTop"));
		// Leaving the anime pages reads the event again with one topOpen call and shows the top
		// page.
		Assert.Equal(new[] { "EventManager/topOpen" }, Calls(from));
	}

	[Fact]
	public void AnimePagesReadTheEventAgainWhenTheirStagesHaveEnded()
	{
		Anchor();
		EventInfo info = ReadEvent();
		string anime = EVENT_PATH + "Event08/";
		Hold<Event08_BasePage>(anime + Event08_BasePage.PREFAB_NAME);
		Hold<message_Controller>(MESSAGE_MODAL);
		Event08_PageController pages = new GameObject("pages").AddComponent<Event08_PageController>();
		// Page 0 opens the base page, which must exist before the reload is asked for.
		pages.SetActive((EventTypeInfo.EVENT_TYPE)8, info, Banner, 0, 0, new Messenger());
		Assert.True(RunUntil(() => pages.GetComponentInChildren<Event08_BasePage>() != null));

		int from = Debug.Lines.Count;
		// EVENT_RELOAD opens a window saying the delivery period has ended and the songs will be
		// updated.
		pages.NextSequence((int)Event08_PageController.PageType.EVENT_RELOAD);
		Engine.Run(1);
		Assert.True(Said(from, "window: 配信期間が終了しています。楽曲を更新します。"));
		from = Debug.Lines.Count;
		// Pushing OK reads the event data again. The base page that was showing is renamed with
		// "_old" and a new one is made.
		ObjectManager.Instance.MainAnchor.GetComponentInChildren<message_Controller>().onPushOK();
		Assert.True(RunUntil(() => pages.GetComponentsInChildren<Event08_BasePage>().Any(p => p.name.EndsWith("_old"))));
		Assert.Equal(new[] { "EventType08/getEventData" }, Calls(from));
	}
}
