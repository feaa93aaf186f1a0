/*
 * Tests of the training screens, run against the shared "server" fixture. Scene boots the main
 * scene until master data is requested, seeds three bands and waits for the studio data. Each test
 * then builds components with Make and drives them through their SetActive entry points and
 * SendMessage handlers. It asserts on labels, sprites, shared static data such as Studios,
 * BandData and SelectStageData, and on the prefab requests TestScene records. Scene has to run
 * first, because Studios, BandData and MusicData are only filled once it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, which matters here because the tests
/// change static game data such as studios, bands and UserData.soundoll.
/// </summary>
[Collection("server")]
public class TrainingTests
{
	/// <summary>
	/// xUnit passes in the collection's shared ServerFixture; the body does nothing with it.
	/// </summary>
	public TrainingTests(ServerFixture server) { }

	/// <summary>
	/// Studio master data keyed by studio id, read through the game's ObjectManager; the tests read
	/// and change its entries only after Scene has loaded them.
	/// </summary>
	static Dictionary<int, StudioInfo> Studios { get { return ObjectManager.Instance.dataManager.studioDat.studioList; } }

	/// <summary>
	/// Builds one band row as a dictionary keyed like server data, with max_level fixed at 30 and
	/// flags as 1/0; Band(2, 5, 2, 2, false) gives band_level 5, attr_id 2, open_idx 2 and open_flg
	/// 0.
	/// </summary>
	static Dictionary<string, object> Band(int id, int level, int attr, int openIdx, bool open)
	{
		return new Dictionary<string, object> { { "band_id", id }, { "band_name", "Band " + id }, { "band_level", level }, { "max_level", 30 },
			{ "attr_id", attr }, { "open_idx", openIdx }, { "open_flg", open ? 1 : 0 }, { "disp_flg", 1 } };
	}

	// the main scene after its boot, whose master data brings the server's songs (101, 102 of band 1,
	// 201 of band 2), its studios and three bands (1 open at its max level, 2 not yet enrolled, 3 not
	// released)
	static void Scene()
	{
		TestScene.New();
		Player.LoadFirstScene();
		// Waits until the boot requests the master re-get prefab, the point where the server's
		// master data has been read.
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_ReGetMast")));
		Assert.Equal(new[] { 101, 102, 201 }, MusicData.musicList.Keys);
		BandData.CreateBandList();
		BandData.addBandList(new List<object> { Band(1, 30, 1, 1, true), Band(2, 5, 2, 2, false), Band(3, 1, 3, 0, false) });
		bool studios = false;
		// getStudioData reports completion only through its callback, so a flag is set there and
		// the frames are run until it turns true.
		new GameObject("studio").AddComponent<scene_Controller_GetStudio>().getStudioData(() => studios = true);
		Assert.True(RunUntil(() => studios));
	}

	// the call stops at a prefab the project does not hold
	static void StopsAtPrefab(Action call)
	{
		// GetBaseException unwraps exceptions wrapped by calls such as SendMessage; if the call
		// throws nothing, the null reaches IsType and the assertion fails.
		Assert.IsType<ArgumentException>(Record.Exception(call)?.GetBaseException());
	}

	// band → studio → music → start, after the studios, the training list and the grades
	[Theory]
	[InlineData(2, "14_Start")]
	[InlineData(9, "12_StudioSelect")]
	public void BandTrainingReadsItsDataThenOpensTheReservedStage(int stageId, string screen)
	{
		Scene();
		TestScene.WriteTable("MAST", "musicGrade", "{\"m_music_grade\":[{\"music_grade_id\":1,\"music_id\":101,\"truck_number\":3,\"difficulty_id\":4}]}");
		BandController_Training training = Make<BandController_Training>("training");
		training.getMusicGrade = Make<GetMusicGradeData>("grade");

		// Stage 2 is a studio in the master data and stage 9 is not; the screen asked for depends
		// on that, 14_Start for 2 and 12_StudioSelect for 9.
		training.setActive(1, new StageInfoBase { id = stageId }, 101);
		Assert.True(RunUntil(() => TimesAsked("Prefabs/2_BandItems/1_Training/" + screen) == 1));
		// The grade table written above maps track 3 of song 101 to difficulty 4, so this shows
		// the grade data was read.
		Assert.Equal(4, MusicGradeData.GetDifficultyID(3, 101));
		// a reserved studio that exists is set up for the song, in the band's attribute
		bool reserved = Studios.ContainsKey(stageId);
		// For stage 2, studio 2 takes song 101 and attribute 1, band 1's attr_id; for stage 9,
		// studio 2 keeps 0 in both fields.
		Assert.Equal(reserved ? 101 : 0, Studios[2].music_id);
		Assert.Equal(reserved ? 1 : 0, Studios[2].attribute);
	}

	[Fact]
	public void StudioItemAndMusicButtonShowTheirStageAndCallBack()
	{
		Scene();
		CreateStudioItem item = Make<CreateStudioItem>("121_StudioItem");
		item.diffucultStars = Parts<UISprite>(3);
		item.effectRankStars = Parts<UISprite>(3);
		item.studioColors = new[] { Color.white, Color.red };
		bool pushed = false;
		item.SetActive(1, Studios[2], () => pushed = true);
		// The item is named after the studio's id, not the index: studio 2 gives the suffix 0002.
		Assert.Equal("121_StudioItem0002", item.name);
		Assert.Equal(new[] { "Studio B", "250", "0", "1200" }, new[] { item.studioNameLabel.text, item.baseSoulLabel.text, item.playCountLabel.text, item.needSoundollLabel.text });
		Assert.Equal(Color.red, item.needSoundollLabel.color);
		// Two of the three difficulty stars are lit for studio 2.
		Assert.Equal(new[] { "story_star_on", "story_star_on", "story_star_blank" }, item.diffucultStars.Select(s => s.spriteName));
		Assert.True(RunUntil(() => item.studioTexture.mainTexture != null));
		item.OnPushDecide();
		Assert.True(pushed);

		TestScene.WriteTable("MAST", "musicGrade", "{\"m_music_grade\":[{\"music_id\":101,\"truck_number\":2,\"difficulty_id\":3}]}");
		CreateMusicButton button = Make<CreateMusicButton>("13_1_MusicButton");
		button.starGrid.stars = Parts<UISprite>(5);
		MusicInfo picked = null;
		// Here the name follows the index passed in: 7 gives 13_1_MusicButton0007.
		button.SetActive(7, null, MusicData.musicList[101], 2, m => picked = m);
		Assert.Equal("13_1_MusicButton0007", button.name);
		Assert.Equal("jacket_0101", button.myJacketSprite.spriteName);
		// Track 2 of song 101 is graded difficulty 3 in the table just written, so three of the
		// five stars are lit.
		Assert.Equal(3, button.starGrid.stars.Count(s => s.spriteName == button.starGrid.activeStarName));
		button.SendMessage("OnPushMusicButton");
		Assert.Same(MusicData.musicList[101], picked);
	}

	// the rolling picker's training button by the band's state
	[Theory]
	[InlineData(1, true, false)]
	[InlineData(2, false, true)]
	[InlineData(3, false, false)]
	public void RollingPickerTrainsAnOpenBandAndEnrollsANewOne(int bandId, bool trains, bool enrolls)
	{
		Scene();
		TrainingBandSelectRolling rolling = Make<TrainingBandSelectRolling>("11_BandSelect");
		rolling.RootCharaObject = Make<quest_MakeCharaItems>("charas").transform;
		BandInfo selected = null;
		// the members' bundles are downloaded through the download window, a prefab
		StopsAtPrefab(() => rolling.SetActive(b => selected = b, null, null));
		Assert.Equal(1, TimesAsked("Prefabs/C_DownloadItems/DownloadMenu"));

		// the enrolling object is a prefab
		Action push = () => rolling.SendMessage("OnPushTraining", BandData.bandList[bandId]);
		// Band 2 is not yet enrolled and asks for the enroll prefab; open band 1 goes to the
		// callback; unreleased band 3 does neither.
		if (enrolls) StopsAtPrefab(push); else push();
		Assert.Equal(trains ? BandData.bandList[bandId] : null, selected);
		Assert.Equal(enrolls ? 1 : 0, TimesAsked("Prefabs/D_ConnectObjects/00_EnrollBand"));
		// The band id is stored for the stage in all three cases.
		Assert.Equal(bandId, SelectStageData.band_id);
	}

	[Fact]
	public void BandLogoAndMenuShowTheBandsLevelAndEvolution()
	{
		Scene();
		TrainingBandLogo logo = Make<TrainingBandLogo>("BandLogoRolling");
		logo.gameObject.AddComponent<TweenScale>();
		logo.spriteLogoElemnts = Parts<UISprite>(2);
		logo.bigScale = new Vector3(2f, 2f, 2f);
		int shown = 0;
		// Band 1 is at level 30, equal to max_level, so it shows LV.MAX; its attribute 1 shows as
		// fire. The name ends in the 4 passed in.
		logo.SetActive(null, 4, 0, () => shown++);
		Assert.Equal(new[] { "BandLogoRolling4", "Band 1", "LV.MAX", "fire", "line_fire" }, new[] { logo.name, logo.labelBandName.text, logo.labelBandLevel.text, logo.spriteLogoElementIcon.spriteName, logo.spriteLogoElemnts[1].spriteName });
		logo.SetBandInfo(2);
		Assert.Equal(new[] { "LV.1", "wood" }, new[] { logo.labelBandLevel.text, logo.spriteLogoElementIcon.spriteName });
		Assert.Equal(Color.gray, logo.labelBandName.color);
		// The callback ran once for SetActive and once for SetBandInfo.
		Assert.Equal(2, shown);
		logo.SetActiveObject(true);
		// Thirty frames give the TweenScale time to reach bigScale.
		Engine.Run(30);
		Assert.Equal(logo.bigScale, logo.transform.localScale);

		// the evolution button is lit only at the band's max level
		TrainingMenuSelectModal menu = Make<TrainingMenuSelectModal>("menu");
		menu.bandEvolutionSprite = Parts<UISprite>(1);
		BandInfo evolved = null;
		// Band 2 is below its max level, so the evolution sprite is gray.
		menu.SetActive(BandData.bandList[2], null, b => evolved = b);
		Assert.Equal(Color.gray, menu.bandEvolutionSprite[0].color);
		Assert.Equal(1, ObjectManager.Instance.sceneCon.modalCount);
		menu.OnPushEvolution();
		Assert.Same(BandData.bandList[2], evolved);
		// OnPushEvolution hands over the band and closes the modal, taking the modal count back to
		// 0.
		Assert.Equal(0, ObjectManager.Instance.sceneCon.modalCount);

		// the grid picker makes a logo button for each shown band
		TrainingBandSelect grid = Make<TrainingBandSelect>("grid");
		StopsAtPrefab(() => grid.SetActive(b => { }));
		Assert.Equal(1, TimesAsked("Prefabs/2_BandItems/BandLogo"));
	}

	// a studio is picked only with enough soundoll
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void StudioIsPickedOnlyWithEnoughSoundoll(int index, bool picked)
	{
		Scene();
		// With 1000 soundoll, studio 1 can be afforded and studio 2, which costs 1200, cannot.
		UserData.soundoll = 1000;
		TrainingStudioSlider slider = Make<TrainingStudioSlider>("slider");
		slider.t_DraggablePanel = Make<UIPanel>("panel").transform;
		slider.t_DraggablePanel.gameObject.AddComponent<UIDraggablePanel>();
		slider.studioParentObj = Make<UIGrid>("studios").gameObject;
		StudioInfo selected = null;
		// each studio's item is a prefab: the list is given as the items would have made it
		Dictionary<int, StudioInfo> studios = new Dictionary<int, StudioInfo>(Studios);
		// With the live list emptied, SetActive makes no item prefabs; the copied studios are then
		// put into the slider's private array.
		Studios.Clear();
		slider.SetActive(s => selected = s);
		SetField(slider, "myStudioArray", studios.Values.ToArray());

		slider.activeStudioIndex = index;
		// Only the log lines written after this point are counted.
		int from = Debug.Lines.Count;
		// the message window is a prefab
		Action push = () => slider.SendMessage("OnPushStudioItem");
		if (picked) push(); else StopsAtPrefab(push);
		Assert.Equal(picked ? studios[index + 1] : null, selected);
		Assert.Equal(picked ? 0 : 1, Debug.Lines.Skip(from).Count(l => l.Contains("window: サウンドルが足りません")));
	}

	[Fact]
	public void MusicIsTrainedAfterTheCostIsConfirmed()
	{
		Scene();
		TrainingMusicSelect select = Make<TrainingMusicSelect>("13_MusicSelect");
		MusicInfo trained = null;
		// Studio 2 costs 1200, the sum the confirmation message names.
		select.SetActive(BandData.bandList[1], Studios[2], new Dictionary<int, TrainingMusicInfo>(), m => trained = m);
		int from = Debug.Lines.Count;
		StopsAtPrefab(() => select.SendMessage("OnPushMusicButton", MusicData.musicList[101]));
		Assert.Contains(Debug.Lines.Skip(from), l => l.Contains("サウンドルを1200支払ってトレーニングを行います"));
		Assert.Null(trained);
		// The callback fires only when the confirm window's OK arrives, not when the song is
		// pushed.
		select.recvOK_Message();
		Assert.Same(MusicData.musicList[101], trained);
	}

	// track select, preview and start
	[Fact]
	public void TrainingStartSelectsATrackPlaysThePreviewAndStartsOnce()
	{
		Scene();
		TrainingStart start = Make<TrainingStart>("14_Start");
		start.gameObject.AddComponent<common_MoveItem>();
		start.trackSelect.difficultItems = Parts<UISprite>(4);
		StudioInfo studio = Studios[2];
		studio.music_id = 101;
		studio.needSoundoll = 12345;
		start.SetActive(BandData.bandList[1], studio, MusicData.musicList[101], 3);
		// The cost is shown with a thousands separator: 12345 becomes 12,345.
		Assert.Equal(new[] { "Seaside Morning", "Studio B", "12,345" }, new[] { start.musicTitle.text, start.studioName.text, start.needSoundoll.text });
		Assert.Equal(new[] { "button1", "button1", "button2", "button3" }, start.trackSelect.difficultItems.Select(s => s.spriteName));
		// a track above the song's tracks is not taken
		start.trackSelect.SendMessage("OnPushDifficult1");
		start.trackSelect.SendMessage("OnPushDifficult4");
		// Pushing track 1 selects it and changes its sprite; pushing track 4, above the song's
		// tracks, leaves the selection at 1.
		Assert.Equal(1, start.trackSelect.setTrackNum);
		Assert.Equal("button2", start.trackSelect.difficultItems[0].spriteName);

		// The preview plays on the BGM object once the clip bgm_0101 is loaded.
		Assert.True(RunUntil(() => GameObject.Find("BGM")?.GetComponent<AudioSource>().clip?.name == "bgm_0101"));

		// the game's stage object is a prefab; a second press asks for none
		StopsAtPrefab(() => start.SendMessage("OnPushStartButton"));
		start.SendMessage("OnPushStartButton");
		// The second press adds no request, so the stage prefab is asked for only once.
		Assert.Equal(1, TimesAsked("Prefabs/D_ConnectObjects/00_StageData"));
		Assert.Same(studio, SelectStageData.stage);
		Assert.Equal(1, SelectStageData.band_id);
	}

	[Fact]
	public void GameStartReportsTheTrainingThenLaunchesTheGame()
	{
		Scene();
		StudioInfo studio = Studios[1];
		studio.music_id = 101;
		studio.track_number = 2;
		int from = Debug.Lines.Count;
		quest_StartOtoGame game = Make<quest_StartOtoGame>("00_StageData");
		game.setActive(BandData.bandList[1], studio, null, null, false);
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("OtoGame")));
		// The studio's track_number 2 is passed on to the launched game's stage settings.
		Assert.Equal(2, OtoGameLauncher.Instance.StageConf.TrackNumber);
		List<string> calls = Calls(from);
		// The training token is set first and execTraining follows, before the OtoGame scene
		// loads.
		Assert.EndsWith("cache/setTrainigToken", calls[0]);
		Assert.EndsWith("TrainingNew/execTraining", calls[1]);
	}

	// the old flow's song list and studio list
	[Fact]
	public void OldFlowListsTheBandsSongsAndTheStudios()
	{
		Scene();
		// Band experience table: level 5 needs 100 and level 6 needs 300, the next-level value
		// shown for band 2 at level 5.
		TestScene.WriteTable("MAST", "attr,userExp,bandExp,cardExp", "{\"m_band_exp\":[{\"band_level\":5,\"band_exp\":100},{\"band_level\":6,\"band_exp\":300}]}");
		trainingController flow = Make<trainingController>("training");
		flow.setActive();
		Assert.Equal(trainingController.TRAINING_STATE.BAND_SEL, flow.state);

		training_Controller_2_ChapterSel chapter = Make<training_Controller_2_ChapterSel>("12_MusicSelect");
		chapter.t_grid = Make<UIGrid>("grid").transform;
		training_Make_2_MusicButton song = Make<training_Make_2_MusicButton>("music");
		chapter.musicPrefab = song.gameObject;
		// the old flow lists the band's songs the user has, which no call of the game sets
		MusicData.musicList[101].user_flg = MusicData.musicList[201].user_flg = true;
		chapter.setActive(1);
		training_Make_2_MusicButton[] songs = chapter.t_grid.GetComponentsInChildren<training_Make_2_MusicButton>();
		Assert.Equal(new[] { "Seaside Morning" }, songs.Select(s => s.lbl_music_title.text));

		training_Controller_3_StudioSel studioSel = Make<training_Controller_3_StudioSel>("13_StadioSelect");
		studioSel.gameObject.AddComponent<common_MoveItem>();
		foreach (string path in new[] { "jacket/jacket1/sprite", "jacket/jacket2/sprite" })
		{
			Transform parent = studioSel.header;
			// Each path segment is looked up under the header and created where it is missing, so
			// the jacket sprites can be found at their paths.
			foreach (string part in path.Split('/')) parent = parent.Find(part) ?? new GameObject(part) { transform = { parent = parent } }.transform;
			parent.gameObject.AddComponent<UISprite>();
		}
		training_Make_3_StudioItem item = Make<training_Make_3_StudioItem>("studio");
		item.difficult_stars = new UISprite[0];
		item.effectRank_stars = new UISprite[0];
		studioSel.studio_prfb = item.gameObject;
		studioSel.setActive(2, 201);
		// the studio with the highest id is picked; the band's next level needs 300
		Assert.Equal(2, studioSel.studio_id);
		Assert.Equal(new[] { "Owl Lights", "jacket_0201", "300" }, new[] { studioSel.Label_musicName.text, studioSel.header.Find("jacket/jacket2/sprite").GetComponent<UISprite>().spriteName, studioSel.bandInfo.nextExp.text });
		training_Make_3_StudioItem[] items = studioSel.stagioRoot.GetComponentsInChildren<training_Make_3_StudioItem>(true);
		Assert.Equal(new[] { "Studio A", "Studio B" }, items.Select(i => i.lblStudioName.text));
		// The first item shows only its next pointer and the last only its back pointer.
		Assert.Equal(new[] { true, false }, items.Select(i => i.nextPointer.activeSelf));
		Assert.Equal(new[] { false, true }, items.Select(i => i.backPointer.activeSelf));
	}
}
