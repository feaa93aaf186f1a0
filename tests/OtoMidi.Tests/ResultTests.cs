/*
 * Drives the game's result flow through a scripted scene. Each test seeds static game state (band,
 * music, stage, event, user items) through shared helpers, builds the screens or components under
 * test, then steps frames until a condition holds. It then checks labels, the server requests
 * logged to Debug.Lines, and the state the screens leave behind. Anchor prepares what every result
 * needs, and Played, HoldResult and BossAppearEvent add stage- or event-specific state on top.
 * Much of this state is static, so Dispose resets the atlas and held prefabs after each test, and
 * the xUnit collection keeps these tests from running in parallel with others sharing the server
 * fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The stage result, the event results, the play launch, beat-synced animations and item icons.
[Collection("server")]
public class ResultTests : IDisposable
{
	/// <summary>
	/// Shared by every test class in the server collection; only the quest test uses it directly,
	/// to answer one request with its own reply.
	/// </summary>
	readonly ServerFixture server;

	public ResultTests(ServerFixture in_server) { server = in_server; }

	// the item icons' atlas is the game's for the session, the prefabs a test's: other tests start without them
	public void Dispose() { gameConfig.ItemAtlas = null; Resources.Held.Clear(); }

	/// <summary>
	/// Held prefabs and the Asked checks both build their paths from this prefix, so the two stay
	/// in step.
	/// </summary>
	const string RESULT_PATH = "Prefabs/6_ResultItems/";

	/// <summary>
	/// Builds the anchor and the state each result reads: band 1 at level 10 with one member, song
	/// 101 on that band, the selected band id, an item atlas with a material, and an item table of
	/// three entries.
	/// </summary>
	static GameObject Anchor()
	{
		GameObject anchor = TestScene.Anchor();
		BandInfo band = new BandInfo();
		band.setBandOne(Dict("{\"band_id\":1,\"band_name\":\"Band 1\",\"band_level\":10,\"max_level\":20,\"band_exp\":450,\"chara_list\":[{\"chara_id\":101}]}"));
		// Keyed 1 to match SelectStageData.band_id below; the boss appear test later sees this
		// band's level go from 10 to 11.
		BandData.bandList[1] = band;
		AddMusic(101, 1);
		SelectStageData.band_id = 1;
		// Icon components take their sprites from this atlas; Dispose nulls it so a later test
		// starts without one.
		gameConfig.ItemAtlas = new GameObject("ItemAtlas").AddComponent<UIAtlas>();
		gameConfig.ItemAtlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		// Item types 4 and 5 with id 0, and type 14 with id 901, map here to item_dollar,
		// item_medal and item_candy, the sprite names the icon and event tests assert.
		TestScene.WriteTable("MAST", "item", "{\"m_item\":[{\"item_type\":4,\"item_id\":0,\"item_name\":\"Dollar\",\"item_img\":\"item_dollar\"},"
			+ "{\"item_type\":5,\"item_id\":0,\"item_name\":\"Medal\",\"item_img\":\"item_medal\"},{\"item_type\":14,\"item_id\":901,\"item_name\":\"Candy\",\"item_img\":\"item_candy\"}]}");
		return anchor;
	}

	// ---------------------------------------------------------------
	// the stage result
	// ---------------------------------------------------------------

	// the stage played and how the play went, as the play leaves it for the result
	static OtoStageResult Played(int in_score, bool in_cleared)
	{
		// Sets stage 1001, with a clear point of 100000, as the selected stage and hands the
		// launcher a play of 300 great and 2 good with a max combo of 302; the result screen reads
		// both from these statics.
		StageInfo stage = new StageInfo();
		stage.setStageOne(Dict("{\"stage_id\":1001,\"music_id\":101,\"track_number\":1,\"clear_point\":100000}"));
		SelectStageData.stage = stage;
		SelectStageData.stage_id = 1001;
		OtoStageResult play = new OtoStageResult { ScoreBase = in_score, NumGreatPerformance = 300, NumGoodPerformance = 2, NumMaxCombo = 302, StageCleared = in_cleared };
		// The result screen takes the play from the launcher; the quest test checks that it is
		// null once the result has been sent.
		OtoGameLauncher.Instance.StageResult = play;
		return play;
	}

	/// <summary>
	/// The result's children are looked up under this panel, as the tests do when they find
	/// 60_ResultEffect and ChallengeModal.
	/// </summary>
	static result_Controller ResultScreen(GameObject anchor)
	{
		GameObject panel = new GameObject("06_PanelResult");
		panel.transform.parent = anchor.transform;
		return panel.AddComponent<result_Controller>();
	}

	// the result's prefabs: its effects, their item icon and the challenge modal; the user's items and soundoll
	static result_MakeEffects HoldResult()
	{
		// Emptied so no extra gift stage is found for the played stage; the effects and common
		// info tests set it the same way.
		ExtraStages.ex_gift_stage = new Dictionary<int, ExtraStageInfo>();
		// Each Hold registers a component under a prefab path so the result can load it; the lines
		// after add the components the effects and main info read from their child objects.
		result_MakeEffects effects = Hold<result_MakeEffects>(RESULT_PATH + "60_ResultEffect");
		result_MakeMainInfo info = effects.MainInfo.AddComponent<result_MakeMainInfo>();
		Wire(info, 1);
		// The main info picks its difficulty sprite from this array; with three names the effects
		// test sees the first, so one name covers the played stage here.
		info.difficult_sprit_name = new[] { "diff_easy" };
		effects.label_norma_normal.AddComponent<UILabel>();
		effects.item_root.gameObject.AddComponent<UIGrid>();
		Hold<common_MakeItemIcon>(RESULT_PATH + "ItemButton");
		Hold<result_Controller_ChallengeModal>(RESULT_PATH + "ChallengeModal");
		// The user starts with 2 of item 3 and 1000 soundoll; the tour test reads the counts after
		// the result against these.
		UserData.itemList = new[] { new ItemInfo { id = 3, name = "Pick", item_cnt = 2 } };
		UserData.soundoll = 1000;
		return effects;
	}

	// a tour stage played from its deck page, a training stage from its start; the stand-in server's answers
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FirstClearOfATourOrTrainingStageShowsItsResultTheChallengesGiftsThenGoesBackToTheMainMenu(bool training)
	{
		// Both branches end with the OtoGame level loaded; from there the test sets the play
		// result itself.
		GameObject anchor = Anchor();
		HoldDeckPage();
		if (training)
		{
			TrainingStart start = Make<TrainingStart>("14_Start", anchor.transform);
			start.gameObject.AddComponent<common_MoveItem>();
			start.trackSelect.difficultItems = Parts<UISprite>(4);
			StudioInfo studio = new StudioInfo(Dict("{\"studio_id\":2,\"studio_name\":\"Studio B\",\"soul\":250,\"truck_number\":1,\"studio_difficulty_rank\":2,\"studio_effect_rank\":2,\"studio_money\":1200}"));
			studio.music_id = 101;
			// Studio 2 is given song 101, so the training stage plays the music the anchor
			// registered for band 1.
			start.SetActive(BandData.bandList[1], studio, MusicData.musicList[101], 1);
			start.SendMessage("OnPushStartButton");
		}
		else
		{
			TourController tour = Make<TourController>(anchor);
			// The tour page creates its TourStart child over frames, so the test waits for it
			// before pressing start.
			tour.setActive(false, 1, new TourStageInfo { id = 1, music_id = 101 }, new SupportInfo { id = 3 });
			Assert.True(RunUntil(() => tour.GetComponentInChildren<TourStart>() != null));
			tour.GetComponentInChildren<TourStart>().SendMessage("OnPushStartButton");
		}
		// LoadedLevels records each level load, so this wait ends only once pressing start has
		// launched the play.
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));

		// the play ends cleared, for the first time, and the result scene starts
		OtoGameLauncher.Instance.StageResult = new OtoStageResult { ScoreBase = 650000, NumGreatPerformance = 300, NumMaxCombo = 300, StageCleared = true };
		// HoldResult runs after the launch, so the result begins from its prefabs and from the
		// items and soundoll it sets.
		result_MakeEffects effects = HoldResult();
		// Counting Debug.Lines here lets Calls(from) list only the requests the result makes.
		int from = Debug.Lines.Count;
		result_Controller result = ResultScreen(anchor);
		Assert.True(RunUntil(() => result.transform.Find("60_ResultEffect") != null));
		// The stage is asked for, the play sent, then the band list reloaded, in that order; a
		// tour or training stage asks for no quest, and the quest list stays empty.
		Assert.Equal(new[] { "quest/getStageOne", "game/resultGame", "band/getUserBandList" }, Calls(from));
		Assert.Empty(QuestData.questList);
		// Soundoll rises from 1000 to 1300, item 3 goes from 2 to 3 and item 8 is added once, so
		// the flattened id and count pairs read 3, 3, 8, 1.
		Assert.Equal(1300, UserData.soundoll);
		Assert.Equal(new[] { 3, 3, 8, 1 }, UserData.itemList.SelectMany(i => new[] { i.id, i.item_cnt }));

		// the challenges cleared give an item and soundoll; closing them ends the result
		result.endResultEffects();
		// The challenge modal opens on onPushNext after endResultEffects; its message gives each
		// gift on its own line.
		result.onPushNext();
		result_Controller_ChallengeModal challenges = result.transform.Find("ChallengeModal").GetComponent<result_Controller_ChallengeModal>();
		Assert.Equal("Pickが届きました。\n500サウンドルが届きました。\n", challenges.labelMessage.text);
		// Closing the modal ends the result and loads the main menu.
		challenges.SendMessage("onPushClose");
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
	}

	// a quest stage's result as the server answers it: the stage's row, the next stage and a quest challenge
	const string QUEST_RESULT = "{\"gift\":{\"result\":1,\"1\":{\"item_master\":{\"item_id\":3,\"item_name\":\"Pick\"},\"item_count\":1},\"2\":{\"item_master\":{\"item_id\":8,\"item_name\":\"Drum stick\"},\"item_count\":1}},"
		+ "\"stage_result\":{\"stage\":{\"stage_id\":1001,\"music_id\":101,\"track_number\":1,\"stage_status\":1,\"clear_point\":100000,\"max_score\":650000,\"clear_flg\":1,\"fullcombo_flg\":1},"
		+ "\"next_stage\":{\"stage\":{\"stage_id\":1002,\"music_id\":101,\"track_number\":2,\"stage_status\":2,\"clear_point\":150000}}},"
		+ "\"challenge\":[{\"master\":{\"challenge_id\":21,\"stage_id\":1001,\"title\":\"Full combo\",\"description\":\"Play with no miss\",\"challenge_type\":5,\"challenge_point\":0,\"item_type\":2},\"quest_master\":{\"quest_name\":\"Chapter 2\"}}],"
		+ "\"get_soundoll\":300}";

	/// <summary>
	/// QUEST_RESULT gives two gifts (items 3 and 8), the played stage's row with a max score of
	/// 650000 and full combo, the next stage 1002, a challenge in quest Chapter 2, and 300
	/// soundoll.
	/// </summary>
	[Fact]
	public void QuestStageFirstClearKeepsTheStagesRowMarksTheNextStageNewTellsItsNewsAndGoesBackToTheMainMenuWhenLost()
	{
		GameObject anchor = Anchor();
		OtoStageResult play = Played(650000, true);
		// the stage's quest as the quest screens read it, and the result's pages
		QuestData.addQuestInfo(new List<object> { Dict("{\"quest_id\":1,\"music_id\":101,\"title_num\":\"Chapter 1\",\"stage_list\":[{\"stage_id\":1001}]}") });
		HoldResult();
		// A play date of DateTime.MinValue makes the play look started long ago, which puts
		// index/start2 first in the calls below.
		UserData.oto_play_date = DateTime.MinValue;
		int from = Debug.Lines.Count;
		result_Controller result = null;
		// Answering replies to game/resultGame with QUEST_RESULT only while the action runs, so
		// the screen is built and waited on inside it; the wait ends once quest 1 holds both stage
		// ids, 1001 and the next stage 1002.
		server.Answering("game/resultGame", QUEST_RESULT, () =>
		{
			result = ResultScreen(anchor);
			Assert.True(RunUntil(() => QuestData.questList[1].stageIDs.Count == 2));
		});
		// The soundoll label shows get_soundoll from the answer.
		Assert.Equal("300", result.transform.Find("60_ResultEffect").GetComponent<result_MakeEffects>().soundoll.text);

		// a play started long ago gets a new token first; the next stage and the quest challenge cleared ask for the quests again
		Assert.Equal(new[] { "index/start2", "quest/getStageOne", "game/resultGame", "band/getUserBandList", "quest/getQuest" }, Calls(from));
		// The launcher's play is cleared once the result has used it.
		Assert.Null(OtoGameLauncher.Instance.StageResult);
		// Played sets neither rank nor combo flag; rank A for 650000 and the perfect combo are
		// both set by the result.
		Assert.Equal(OtoStageResult.RANK.A, play.Rank);
		Assert.True(play.IsPerfectCombo);
		// The gifts' item ids are written one per line to a cache file named after stage 1001.
		Assert.Equal(new[] { "3", "8" }, File.ReadAllLines(Application.temporaryCachePath + "/StageItem/getList1001"));
		// The row takes the answer's 650000 as max_score, and stage 1002, added from next_stage,
		// carries the new-stage flag.
		Assert.Equal(650000, QuestData.questList[1].stageList[1001].max_score);
		Assert.True(QuestData.questList[1].stageList[1002].new_stage_effect);

		// the story window on the quest read: its first stage is cleared, not all of them
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		// Only the start-story button shows, because stage 1001 is cleared and 1002 is not;
		// pushing it reaches the receiver, whose last value the test checks.
		quest_Controller_StoryCallModal story = Make<quest_Controller_StoryCallModal>();
		story.setActive(QuestData.questList[1], receiver.gameObject);
		Assert.True(story.st_story_button.activeSelf && !story.ed_story_button.activeSelf);
		story.onPushStartStory();
		Assert.Equal(10, receiver.last);

		// cleared: the quest challenge and the next stage's news; lost: the loser modal, whose move goes back to the main menu
		result.endResultEffects();
		result.onPushNext();
		// The modal joins the challenge's quest news and the next stage's news, each naming the
		// band.
		Assert.Equal("Band 1 Chapter 2が追加されました。\nBand 1 Chapter 1 NORMALモードが追加されました", result.transform.Find("ChallengeModal").GetComponent<result_Controller_ChallengeModal>().labelMessage.text);
		// Once the play is marked lost, the next push asks for the loser modal; UpToMissingPrefab
		// runs the push up to that prefab load, and Asked confirms which path was asked for.
		play.StageCleared = false;
		UpToMissingPrefab(() => result.onPushNext());
		Assert.True(Asked(RESULT_PATH + "62_LoserModal"));
		// Ending the loser modal with true loads the main menu.
		result.end_LoserModal(true);
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// Against stage 1001's grade scores, a cleared 950000 grades GOD and a cleared 150000 grades
	/// D, while a lost or given-up play stays NOT_EVALUATED_YET.
	/// </summary>
	[Theory]
	[InlineData(950000, true, false, OtoStageResult.RANK.GOD)]
	[InlineData(150000, true, false, OtoStageResult.RANK.D)]
	[InlineData(950000, false, false, OtoStageResult.RANK.NOT_EVALUATED_YET)]
	[InlineData(950000, true, true, OtoStageResult.RANK.NOT_EVALUATED_YET)]
	public void StageResultGradesAClearedPlayByTheStagesGradeScores(int score, bool cleared, bool givenUp, OtoStageResult.RANK rank)
	{
		GameObject anchor = Anchor();
		OtoStageResult play = Played(score, cleared);
		play.StageGivenUp = givenUp;
		// A current play date means no new token is fetched, so quest/getStageOne is the first
		// call.
		UserData.oto_play_date = DateTime.Now;
		int from = Debug.Lines.Count;
		ResultScreen(anchor);
		// The rank is checked once game/resultGame has gone out, by which point it has been set.
		Assert.True(RunUntil(() => Calls(from).Contains("game/resultGame")));
		Assert.Equal("quest/getStageOne", Calls(from)[0]);
		Assert.Equal(rank, play.Rank);
	}

	/// <summary>
	/// Builds result_MakeEffects directly under a receiver named like the result panel, so the
	/// message sent when the effects end lands on the receiver.
	/// </summary>
	[Fact]
	public void ResultEffectsShowTheStageCountTheScoreUpShowTheComboBonusAndTellTheResultWhenDone()
	{
		Anchor();
		ExtraStages.ex_gift_stage = new Dictionary<int, ExtraStageInfo>();
		OtoStageResult play = Played(650000, true);
		play.IsPerfectCombo = true;
		// With this bonus the now-score label reads 660000, which is 650000 plus 10000.
		play.BonusScore = gameConfig.FULL_COMBO_BONUS;
		// The old best lies below the new score, which leads to the new_record prefab at the
		// rank's end.
		SelectStageData.stage.max_score = 500000;
		Receiver panel = new GameObject("06_PanelResult").AddComponent<Receiver>();
		result_MakeEffects effects = Make<result_MakeEffects>(panel.gameObject);
		result_MakeMainInfo info = effects.MainInfo.AddComponent<result_MakeMainInfo>();
		Wire(info, 1);
		info.difficult_sprit_name = new[] { "diff_normal", "diff_hard", "diff_boss" };
		effects.label_norma_normal.AddComponent<UILabel>();
		// Both score labels count up through common_ActNumberAppear, so each needs that component
		// as well as a label.
		foreach (GameObject score in new[] { effects.lbl_nowscore_normal, effects.lbl_hiscore }) { score.AddComponent<UILabel>(); score.AddComponent<common_ActNumberAppear>(); }
		foreach (result_MakeComboLabelEff judged in new[] { effects.effLabels_perfect, effects.effLabels_good, effects.effLabels_bad, effects.effLabels_miss }) judged.gameObject.AddComponent<UILabel>();
		effects.full_combo_obj.AddComponent<result_MakeComboIcon>();

		// DisplayResult fills the header at once; the count-ups wait for DispHeadEnd.
		effects.DisplayResult(SelectStageData.stage, play);
		effects.setSoundoll(300);
		// The norma label is built from the stage's clear point of 100000, and the soundoll label
		// from setSoundoll.
		Assert.Equal(new[] { "Band 1", "Song 101", "diff_normal", "100000点以上を獲得", "300" }, new[] { info.bandname.text, info.musicname.text, info.difficult.spriteName, effects.label_norma_normal.GetComponent<UILabel>().text, effects.soundoll.text });
		Assert.True(effects.win_lights.activeSelf && !effects.boss_info.activeSelf);

		// the header's animation ends: the judgements and the score count up, the full combo and its bonus, then the rank
		effects.SendMessage("DispHeadEnd");
		// Engine.Run steps up to 600 frames until the rank's prefab is asked for.
		Assert.True(Engine.Run(() => Asked(RESULT_PATH + "result"), 600));
		Assert.Equal(new[] { "300", "2", "660000", "670000", "+10,000" }, new[] { effects.effLabels_perfect.GetComponent<UILabel>().text, effects.effLabels_good.GetComponent<UILabel>().text,
			effects.lbl_nowscore_normal.GetComponent<UILabel>().text, effects.lbl_hiscore.GetComponent<UILabel>().text, effects.label_Combo_Normal.labelBonus.text });
		// The stage's max score is raised from 500000 to the shown high score.
		Assert.Equal(670000, SelectStageData.stage.max_score);

		// the rank's animation ends: a new record, then the result is told
		UpToMissingPrefab(() => effects.RankEnd());
		// Since the score beat the old best, ending the rank asks for new_record.
		Assert.True(Asked(RESULT_PATH + "new_record"));
		// The panel receives endResultEffects within 60 frames.
		Assert.True(Engine.Run(() => panel.got.Contains("endResultEffects"), 60));
	}

	// ---------------------------------------------------------------
	// the boss appear event's result
	// ---------------------------------------------------------------

	// an answer of a boss appear stage: the play, its gifts (clear, play, first challenge), the event
	// points and rank, the boss meter with the boss appearing, the gacha item and the boss roulette
	const string BOSS_RESULT = "{\"user_data\":{\"user_level\":12},\"add_friend_point\":10,\"add_exp\":50,\"clear_flg\":1,\"high_score_flg\":1,"
		+ "\"combo_count\":300,\"score\":700000,\"full_combo_flg\":1,\"grade\":4,\"band_add_exp\":120,\"user_band\":{\"band_level\":11,\"band_exp\":30},"
		+ "\"challenge_result\":{\"result\":1,\"gift\":{\"gift_data\":[{\"gift_type\":4,\"item_type\":4,\"item_count\":200,\"item_name\":\"Dollar\"}]}},"
		+ "\"stage_result\":{\"gift\":{\"gift_data\":[{\"gift_type\":2,\"item_type\":4,\"item_count\":100},{\"gift_type\":1,\"item_type\":4,\"item_count\":50}]}},"
		+ "\"point_list\":{\"clear_point\":100,\"rank_point\":40,\"combo_point\":30,\"difficulty_point\":20,\"play_point\":190},\"user_rank\":{\"user_rank\":5,\"user_score\":1390},"
		+ "\"user_event_info\":{\"enemy_id\":7,\"enemy_info\":{\"enemy_id\":7,\"enemy_name\":\"Ghost\"},\"enemy_flag\":1,\"enemy_gauge_before\":60,\"enemy_gauge\":100,"
		+ "\"item_info\":{\"item_id\":901,\"item_count\":3,\"total_item_count\":15,\"item_name\":\"Candy\"},\"event_enemy_stage_id\":351},"
		+ "\"lot_enemy_list\":{\"1\":{\"enemy_id\":6,\"text\":\"Witch\"},\"2\":{\"enemy_id\":7,\"text\":\"Ghost\"}},"
		+ "\"lot_enemy_stage_list\":{\"1\":{\"music\":{\"event_enemy_stage_id\":350,\"text\":\"Song 101\"}},\"2\":{\"music\":{\"event_enemy_stage_id\":351,\"text\":\"Song 102\"}}}}";

	// the boss appear type's stage chosen in an event
	static EventInfo BossAppearEvent()
	{
		// Builds event 3 of type 3, where the user holds 12 of item 901; the answer's rank, score
		// and item total are written into these same entries.
		EventInfo info = new EventInfo();
		info.event_types[3] = new EventTypeInfo(Dict("{\"event_type\":3}"));
		info.userItemInfoList[901] = new UserItemInfo(Dict("{\"item_id\":901,\"total_item_count\":12}"));
		SelectStageData.eventInfo = info;
		SelectStageData.event_id = 3;
		SelectStageData.event_type = 3;
		// Stage 311 is typed EVENT_BOSS_APPEAR, the stage type these boss results belong to.
		SelectStageData.stage = new ReleaseEventStageInfo { id = 311, stage_type = StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR };
		return info;
	}

	/// <summary>
	/// ResultBossAppear reads BOSS_RESULT and writes back into the selected event: rank 5, score
	/// 1390, item 901's total going from 12 to 15, the boss flag, and boss id 7.
	/// </summary>
	[Fact]
	public void BossAppearResultIsReadIntoTheEventAndShownWithItsPointsRankAndItem()
	{
		Anchor();
		EventInfo info = BossAppearEvent();
		// Level 11 here and 12 in the answer make isUserLevelUp true.
		UserData.user_level = 11;
		ResultBossAppear result = new ResultBossAppear(Dict(BOSS_RESULT));
		Assert.True(result.isClear && result.isHiScore && result.isFullCombo && result.isChallengeClear && result.isChallengeFirstClear && result.isExistChallengeGift);
		Assert.True(result.isUserLevelUp);
		Assert.Equal(new[] { 10, 11 }, new[] { result.prevBand.level, BandData.bandList[1].level });
		// Three gifts come from one challenge gift and two stage gifts; the 150 matches the stage
		// gifts' 100 plus 50, without the challenge gift's 200.
		Assert.Equal(3, result.getGiftList.Count);
		Assert.Equal(150, result.getSoundoll);
		// The roulette settles on the lot entries matching enemy 7 and stage 351, the ids in the
		// event info.
		Assert.Equal(new[] { "Ghost", "Ghost", "Song 102" }, new[] { result.bossInfo.name, result.roulette.choiceBoss.text, result.roulette.choiceMusic.text });
		Assert.Equal(15, result.eventGift.totalItemCount);
		Assert.Equal(new[] { 5, 1390, 15 }, new[] { info.event_types[3].user_rank, info.event_types[3].user_score, info.userItemInfoList[901].total_item_count });
		Assert.True(info.bossAppearFlg);
		Assert.Equal(7, info.appearBossID);

		ResultDispBossAppearPoint point = Make<ResultDispBossAppearPoint>();
		point.SetActive(result);
		// The points page is finished as soon as SetActive returns; the boss page below animates
		// and needs frames.
		Assert.True(point.isDisplayFinished);
		Assert.Equal(new[] { "100", "190", "5", "1390" }, new[] { point.labelClearPoint.text, point.labelPlayPoint.text, point.userRank.labelRank.text, point.userRank.labelPoint.text });

		ResultDispBossAppearBoss boss = Make<ResultDispBossAppearBoss>();
		boss.SetActive(result);
		Assert.True(Engine.Run(() => boss.isDisplayFinished, 600));
		Assert.True(boss.labelTitleWin.activeSelf && !boss.labelTitleLose.activeSelf);
		// The combo bonus shows combo_point 30, the got points play_point 190, and the item line
		// the total of 15.
		Assert.Equal(new[] { "30", "190", "Candy", "現在 15コ" }, new[] { boss.labelComboBonus.text, boss.labelGetPoint.text, boss.eventItem.labelItemName.text, boss.eventItem.labelTotalItemCount.text });
		// Item type 14 with id 901 resolves to item_candy through the table written in Anchor.
		Assert.Equal("item_candy", boss.eventItem.spriteRewardItem.spriteName);
	}

	/// <summary>
	/// SetActive loads page 1 from the Halloween folder, each page then loads the next, and the
	/// callback fires after page 2's roulette stops.
	/// </summary>
	[Fact]
	public void BossAppearPagesShowThePointsMeterAndItemThenTheRouletteOfTheBossAndItsSong()
	{
		Anchor();
		BossAppearEvent();
		ResultBossAppear result = new ResultBossAppear(Dict(BOSS_RESULT));
		bool finished = false;
		ResultDispBossAppearNormal pages = Make<ResultDispBossAppearNormal>();
		pages.objectFade.AddComponent<BoxCollider>();
		// The run stops at the first page's prefab load; the pages are then made here and set into
		// the parent by hand.
		UpToMissingPrefab(() => pages.SetActive(result, () => finished = true));
		Assert.True(Asked("Prefabs/6_ResultItems/EventResult/Halloween/" + ResultDispBossAppearNormal_Page01.PREFAB_NAME));

		// page 1 as its prefab would be: the points, the item got, the meter up to the boss, then a fade to page 2
		ResultDispBossAppearNormal_Page01 page1 = Make<ResultDispBossAppearNormal_Page01>(pages.gameObject);
		// Sets the parent's page1 field, as loading the prefab would.
		SetField(pages, "page1", page1);
		page1.SetActive(pages);
		// The meter starts at enemy_gauge_before, 60, and later reaches enemy_gauge, 100, before
		// the fade asks for page 2.
		Assert.Equal(new[] { "190", "ゴーストメーター", "60%" }, new[] { page1.labelGetPoint.text, page1.bossMeter.labelTitle.text, page1.bossMeter.labelMeter.text });
		Assert.True(Engine.Run(() => Asked("Prefabs/6_ResultItems/EventResult/Halloween/" + ResultDispBossAppearNormal_Page02.PREFAB_NAME), 1000));
		Assert.Equal(new[] { "100%", "Candy" }, new[] { page1.bossMeter.labelMeter.text, page1.eventItem.labelItemName.text });

		// page 2: both reels roll until the stop button, stop on the boss and the song chosen, and the result ends
		ResultDispBossAppearNormal_Page02 page2 = Make<ResultDispBossAppearNormal_Page02>(pages.gameObject);
		page2.SetActive(pages);
		// The wait ends once the background texture has loaded and the song reel is rolling, so
		// the stop button has reels to stop.
		Assert.True(RunUntil(() => page2.textureBackground.mainTexture != null && !page2.rouletteMusic.IsFinished()));
		page2.SendMessage("OnStopButton");
		// finished is set by the callback passed to SetActive once both reels stop.
		Assert.True(Engine.Run(() => finished, 600));
		Assert.Equal(new[] { "Ghost", "Song 102" }, new[] { page2.rouletteBoss.labelText.text, page2.rouletteMusic.labelText.text });
	}

	// ---------------------------------------------------------------
	// event points and rewards on the result
	// ---------------------------------------------------------------

	static ResultEventInfo EventResult(int in_userScore)
	{
		// Event 5 of type 2 with a cleared SpChallenge result: the five point kinds, and rank 8
		// with the given total, shared by the point, challenge and panel tests.
		SelectStageData.event_id = 5;
		SelectStageData.event_type = 2;
		return new ResultSpChallengeInfo
		{
			isClear = true,
			scoreItems = new ScoreItems(Dict("{\"clear_point\":100,\"rank_point\":40,\"combo_point\":30,\"difficulty_point\":20,\"play_point\":190}")),
			eventData = new EventUserRank(Dict("{\"user_rank\":8,\"user_score\":" + in_userScore + "}")),
		};
	}

	// the point rewards of the event's point types (bonus type 2) in Event/bonusList: the next is the
	// first whose points the user has not reached
	[Theory]
	[InlineData(500, "『Dollar』", "500")]
	[InlineData(3000, "", "")]
	[InlineData(3001, "", "")]
	public void PointEventResultShowsThePointsAndTheNextPointReward(int userScore, string nextReward, string needPoint)
	{
		// At 500 points the first reward not reached is the Dollar at 1000, which is 500 away; at
		// 3000 or more every reward is reached and both labels stay empty.
		Anchor();
		ResultItemPointEvent point = Make<ResultItemPointEvent>();
		point.objectGetItem.AddComponent<ItemIcon>();
		point.texturePointToNextArea = null;
		point.setActive(EventResult(userScore), false);
		Assert.True(RunUntil(() => point.isDispEnd));
		Assert.Equal(new[] { "100", "40", "190", userScore.ToString(), "8" }, new[] { point.labelClearPoint.text, point.labelEvalPoint.text, point.labelPlayPoint.text, point.labelSumPoint.text, point.labelCurrentMyRanking.text });
		Assert.Equal(new[] { nextReward, needPoint }, new[] { point.labelNextRewardItemName.text, point.labelNextRewardNeedPoint.text });
		// The ranking block drops to y -120 exactly when no next reward is shown.
		Assert.Equal(nextReward == "", point.transformEventRanking.localPosition.y == -120);
	}

	/// <summary>
	/// A rate of 3 multiplies the play points: 190 times 3 gives the 570 shown on the point label
	/// after the count.
	/// </summary>
	[Fact]
	public void SpChallengeResultMultipliesThePointsAndShowsTheRewardTheyGot()
	{
		Anchor();
		ResultSpChallengeInfo result = (ResultSpChallengeInfo)EventResult(1200);
		result.challengeRate = 3;
		// Clear type 1 with a clear score of 500000 is shown as a score condition in the clear
		// text.
		result.clear_type = 1;
		result.clear_score = 500000;
		result.getPointGift = new EventGift(Dict("{\"item_type\":4,\"item_id\":0,\"item_count\":500,\"item_name\":\"Dollar\"}"));
		ResultDispSpChallengeInfo challenge = Make<ResultDispSpChallengeInfo>();
		challenge.labelPoint.gameObject.AddComponent<UILabel>();
		challenge.objectGetItem.AddComponent<ItemIcon>();
		// The format takes the reward count, which gives 500 Dollar.
		challenge.stringRewardSoundoll = "{0} Dollar";
		challenge.SetStageInfo(SelectStageData.stage, result, new OtoStageResult());
		Assert.Equal(new[] { "190", "1200", "8", "スコア500000以上", "3bai" }, new[] { challenge.getPointLabel.text, challenge.totalPointLabel.text, challenge.labelCurrentMyRanking.text, challenge.clearText.text, challenge.rateSprite.spriteName });
		Assert.True(RunUntil(() => challenge.isDispEnd));
		// Sixty more frames let the judge sprite and reward labels settle after isDispEnd.
		Engine.Run(60);
		Assert.Equal(new[] { "success", "570", "500", "500 Dollar" }, new[] { challenge.judgeSprite.spriteName, challenge.labelPoint.GetComponent<UILabel>().text, challenge.labelGetItemCount.text, challenge.labelGetRewardText.text });
		Assert.Equal(4, challenge.objectGetItem.GetComponent<ItemIcon>().itemType);
		// The point rewards' thresholds, 1000 and 3000, fill pointGiftList.
		Assert.Equal(new[] { 1000, 3000 }, result.pointGiftList.Select(g => g.variable));
	}

	/// <summary>
	/// Piece 1 is the one played, supplying its mission text, count unit and Dollar gift; the 1 / 3
	/// matches one piece at status 2 out of three.
	/// </summary>
	[Fact]
	public void PanelEventResultShowsThePiecesMissionAndCommonInfoShowsTheStage()
	{
		Anchor();
		ResultEventInfo result = EventResult(1200);
		result.panelInfo = new EventPanelData(Dict("{\"event_panel_piece_list\":{"
			+ "\"1\":{\"panel_piece_play_type\":0,\"clear_score\":3,\"clear_score_unit\":2,\"mission_text\":\"Clear 3 times\",\"user_data\":{\"status\":0,\"target_clear_count\":1},"
			+ "\"gift\":{\"1\":{\"item_type\":4,\"item_id\":0,\"item_count\":100,\"item_name\":\"Dollar\"}}},"
			+ "\"2\":{\"user_data\":{\"status\":2}},\"3\":{\"user_data\":{\"status\":0}}}}"));
		// Selects which entry of the piece list the display reads.
		SelectStageData.panelPieceId = 1;
		ResultDispPanelEventEveryone panel = Make<ResultDispPanelEventEveryone>();
		panel.SetActive(result);
		Assert.True(panel.objectMissionClear.activeSelf);
		Assert.Equal(new[] { "Clear 3 times", "2", "回", "1 / 3" }, new[] { panel.labelMissionText.text, panel.labelMissionClearCount.text, panel.labelMissionClearCountUnit.text, panel.labelPanelClearCount.text });
		Assert.Equal(4, panel.itemIcon.itemType);
		Assert.True(Engine.Run(() => panel.isDisplayFinished, 200));

		// Emptied as in HoldResult before the common info is made.
		ExtraStages.ex_gift_stage = new Dictionary<int, ExtraStageInfo>();
		ResultDispCommonInfo info = Make<ResultDispCommonInfo>();
		info.SetInformation(new StageInfo { id = 1001, music_id = 101 }, true, 1);
		// The jacket sprite is named after music id 101.
		Assert.Equal(new[] { "Band 1", "Song 101", "jacket_101" }, new[] { info.bandname.text, info.musicname.text, info.jacket.spriteName });
	}

	// ---------------------------------------------------------------
	// the play launch and its text harness
	// ---------------------------------------------------------------

	// the harness's stage selection with a stage tapped (the GUI takes no input here)
	class TappedTitle : OtoTextTitleSceneController
	{
		/// <summary>
		/// Writes the selection field the title scene reads on its next frame.
		/// </summary>
		public void Tap(int in_stage) { _selectedStage = in_stage; }
	}

	// the harness's result screen, with the texts it shows
	class ShownResult : OtoTextResultSceneController
	{
		/// <summary>
		/// Joins the two texts the result scene fills, so each line can be checked in one string.
		/// </summary>
		public string Shown { get { return _stageConfText + _resultText; } }
	}

	/// <summary>
	/// The launch copies the tapped stage, takes the band default's BGM name, expands the chart for
	/// its track number, and sets OtoTextResult as the conclusion scene.
	/// </summary>
	[Fact]
	public void TextHarnessLaunchesTheStageTappedWithItsChartTrackAndShowsThePlaysResult()
	{
		TestScene.New();
		OtoJsonContainer chart = ScriptableObject.CreateInstance<OtoJsonContainer>();
		// Track 2 expands to the second sequence, at 44100, so track numbers count from 1.
		chart.Sequences = new[] { new OtoEventData.EventSequence { clockFrequency = 48000 }, new OtoEventData.EventSequence { clockFrequency = 44100 } };
		OtoStageConf stage = ScriptableObject.CreateInstance<OtoStageConf>();
		stage.Title = "Stage 1";
		stage.TrackNumber = 2;
		stage.MusicalScore = chart;
		OtoStageConf bandDefault = ScriptableObject.CreateInstance<OtoStageConf>();
		bandDefault.Title = "Band stage";
		bandDefault.BgmName = "song_101";
		TappedTitle title = new GameObject("OtoTextTitle").AddComponent<TappedTitle>();
		title.Stages = new[] { stage };
		title.StageBandDefault = bandDefault;
		// With nothing tapped, a step loads no level.
		Engine.Step();
		Assert.Empty(Application.LoadedLevels);
		title.Tap(0);
		Engine.Step();
		Assert.Equal(new[] { "OtoGame" }, Application.LoadedLevels);
		OtoStageConf conf = OtoGameLauncher.Instance.StageConf;
		// The launcher holds a copy, so the launch settings leave the stage asset unchanged.
		Assert.NotSame(stage, conf);
		// The stage sets no BGM name, so song_101 comes from the band default.
		Assert.Equal(new[] { "Stage 1", "song_101", "OtoTextResult" }, new[] { conf.Title, conf.BgmName, OtoGameLauncher.Instance.ConclusionSceneName });
		Assert.Equal(44100, conf.ExpandedMusicalScore.clockFrequency);
		Assert.True(conf.EnableDebug && conf.EnableTapArea && !conf.EnableDebugMonitor);

		// the play (the engine's scene, not written here) leaves its result for the conclusion scene
		OtoGameLauncher.Instance.StageResult = new OtoStageResult { Title = conf.Title, BgmName = conf.BgmName, ScoreBase = 500000, BonusScore = 10000, Rank = OtoStageResult.RANK.A, StageCleared = true, NumGreatPerformance = 200, NumGoodPerformance = 10, NumMissed = 3 };
		ShownResult result = new GameObject("OtoTextResult").AddComponent<ShownResult>();
		Engine.Step();
		// Score is ScoreBase plus BonusScore (500000 + 10000), and NumSucceeded is greats plus
		// goods (200 + 10).
		foreach (string line in new[] { "conf.Title = Stage 1", "conf.BgmName = song_101", "Score = 510000", "Rank = A", "StageCleared = True", "NumSucceeded = 210", "NumMissed = 3" })
			Assert.Contains(line + "\n", result.Shown);
	}

	// ---------------------------------------------------------------
	// beat-synced animations
	// ---------------------------------------------------------------

	[Fact]
	public void AnimationKickerPlaysEachAnimationOverItsSpanOfTheSongInTimeOrInBeats()
	{
		TestScene.New();
		// 48000 samples per second and 500000 microseconds per beat give 120 bpm, so one beat
		// lasts 24000 samples.
		OtoBeatSyncBehaviour.SongTempo = OtoTempo.CreateOtoTempo(48000, 480, 500000, 4, 4);
		OtoBeatSyncBehaviour.SongPosition = 0;
		GameObject go = new GameObject("kicker");
		// Kept inactive until the animation and the kicker's entries are set, then activated and
		// stepped once.
		go.SetActive(false);
		Animation animation = go.AddComponent<Animation>();
		animation["jump"].length = 1f;
		animation["walk"].length = 0.5f;
		OtoAnimationKicker kicker = go.AddComponent<OtoAnimationKicker>();
		kicker.Entries = new[] { new OtoAnimationEntry { AnimationName = "idle" }, new OtoAnimationEntry { AnimationName = "jump" }, new OtoAnimationEntry { AnimationName = "walk", SyncWithBeat = true } };
		go.SetActive(true);
		Engine.Step();

		// jump: one second of the song (48000 samples) from sample 48000; walk: half a beat (a beat is 24000 samples at 120 bpm) from 0
		kicker.PlayFrom(1, 48000);
		kicker.PlayFrom(2, 0);
		// At sample 6000 jump has not begun; walk must fit 0.5 s into half a beat (12000 samples,
		// 0.25 s), so it plays at speed 2, and 6000 samples (0.125 s) in puts it at time 0.25.
		OtoBeatSyncBehaviour.SongPosition = 6000;
		Engine.Step();
		Assert.False(animation["jump"].enabled);
		Assert.True(animation["walk"].enabled);
		Assert.Equal(new[] { 0.25f, 2f }, new[] { animation["walk"].time, animation["walk"].speed });
		// At 60000 jump is 12000 samples into its 48000-sample span: 0.25 of its 1 s at speed 1;
		// walk's span ended at 12000.
		OtoBeatSyncBehaviour.SongPosition = 60000;
		Engine.Step();
		Assert.Equal(new[] { true, false }, new[] { animation["jump"].enabled, animation["walk"].enabled });
		Assert.Equal(new[] { 0.25f, 1f }, new[] { animation["jump"].time, animation["jump"].speed });
		Assert.True(kicker.IsPlaying(1, 60000) && kicker.IsFinished(2, 60000));

		// past its span an animation stops at its end; Stop ends it at once
		OtoBeatSyncBehaviour.SongPosition = 100000;
		// Jump's span ended at 96000, so it is disabled and held at its length of 1.
		Engine.Step();
		Assert.False(animation["jump"].enabled);
		Assert.Equal(1f, animation["jump"].time);
		kicker.Stop(1);
		// After Stop, IsFinished is false at the same position that would otherwise be past the
		// span.
		Assert.False(kicker.IsFinished(1, 100000));
	}

	// ---------------------------------------------------------------
	// item and reward icons, event quest data, sprite library
	// ---------------------------------------------------------------

	[Fact]
	public void ItemIconsShowAnItemWithItsCountNameAndEffectAndTellTheirPush()
	{
		Anchor();
		ItemIconPush push = Make<ItemIconPush>();
		ItemData pushed = null;
		ItemData dollar = new ItemData();
		dollar.SetInfo(Dict("{\"item_type\":4,\"item_id\":0,\"item_count\":1500,\"item_name\":\"Dollar\"}"));
		push.SetActive(dollar, item => pushed = item);
		// The count gets a thousands separator, and the sprite comes from the item table.
		Assert.Equal(new[] { "item_dollar", "1,500", "Dollar" }, new[] { push.itemSprite.spriteName, push.itemCount.text, push.itemName.text });
		push.SendMessage("OnPushItem");
		Assert.Same(dollar, pushed);

		ItemIconRenewalType01 renewal = Make<ItemIconRenewalType01>();
		// Type 5 with id 0 resolves to item_medal; the colour is applied to the background sprite.
		renewal.SetActive(5, 0, 10, "Medal", Color.red);
		Assert.Equal(new[] { "item_medal", "x 10個", "Medal" }, new[] { renewal.itemSprite.spriteName, renewal.itemCount.text, renewal.itemNameAndIcon.labelMain.text });
		Assert.Equal(Color.red, renewal.spriteBackGround.color);

		ItemBase reward = Make<ItemBase>();
		TweenColor glow = reward.spriteItemBg.gameObject.AddComponent<TweenColor>();
		// A stamina booster reward turns on the background's colour tween, starting from the
		// booster colour.
		reward.SetActive(14, 901, 3, "Candy", ItemBase.EFFECT_TYPE.STAMINA_BST_REWARD);
		Assert.Equal(new[] { "item_candy", "Candy", "個" }, new[] { reward.itemData.itemSprite.spriteName, reward.itemData.itemName.text, reward.lblUnderInfo.text });
		Assert.True(glow.enabled);
		Assert.Equal(gameConfig.COLOR_STAMINA_BOOSTER, glow.from);
	}

	[Fact]
	public void EventQuestsAreReadForAnAreaWithTheirClearStateKeyQuestAndReward()
	{
		// Only area 11's quests are kept, so quest 3 (area 12) and the total key leave ids 1 and
		// 2.
		EQuestData quests = new EQuestData(Dict("{"
			+ "\"1\":{\"event_quest_id\":1,\"event_area_id\":11,\"quest_name\":\"Play 3 times\",\"clear_value\":3,\"value\":3,\"key_flg\":1,\"status\":1,"
			+ "\"quest_gift\":[{\"item_type\":4,\"item_id\":0,\"item_count\":300,\"item_name\":\"Dollar\"}]},"
			+ "\"2\":{\"event_quest_id\":2,\"event_area_id\":11,\"clear_type\":1,\"clear_value\":500000,\"value\":120000},"
			+ "\"3\":{\"event_quest_id\":3,\"event_area_id\":12,\"key_flg\":1,\"status\":1},\"total\":3}"), 11);
		Assert.Equal(new[] { 1, 2 }, quests.eventQuestList.Keys);
		// Without an id, the call returns quest 1 here, the area's key quest.
		Assert.Equal("Play 3 times", quests.GetQuestInfo().quest_name);
		// Quest 1 is cleared at status 1, quest 2 has 120000 of its 500000, and quest 3, not kept,
		// reads false.
		Assert.Equal(new[] { true, false, false }, new[] { quests.GetQuestClearFlg(1), quests.GetQuestClearFlg(2), quests.GetQuestClearFlg(3) });
		Assert.True(quests.CheckKeyQuestClear());
		Assert.Equal(new[] { true, false }, new[] { quests.GetQuestInfo(1).isClear, quests.GetQuestInfo(2).isClear });
		// Quest 1 carries one gift of 300; quest 2 has none, so its list is empty.
		Assert.Equal(300, quests.GetQuestInfo(1).GetRewardList().Single().giftItemCount);
		Assert.Empty(quests.GetQuestInfo(2).GetRewardList());
	}

	[Fact]
	public void SpriteLibrarySwapsTheRenderersSpriteByName()
	{
		TestScene.New();
		GameObject go = new GameObject("sprites");
		go.SetActive(false);
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite { name = "face_normal" };
		SpriteLibrary library = go.AddComponent<SpriteLibrary>();
		library.Sprites = new[] { renderer.sprite, new Sprite { name = "face_smile" } };
		go.SetActive(true);
		// SetSprite returns the sprite of that name and records the name; an unknown name returns
		// null, clears the renderer's sprite and logs the name.
		Assert.Same(library.Sprites[1], library.SetSprite("face_smile"));
		Assert.Equal("face_smile", library.nowSpriteName);
		Assert.Null(library.SetSprite("face_angry"));
		Assert.Null(renderer.sprite);
		Assert.Contains("name:face_angry", Debug.Lines.Last());
	}
}
