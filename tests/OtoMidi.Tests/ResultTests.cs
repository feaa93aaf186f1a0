using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiniJSON;
using UnityEngine;
using Xunit;

// The stage result, the event results, the play launch, beat-synced animations and item icons. The
// project holds no prefabs: a screen's own object is made here with every widget it names (Make), and
// where its code asks for a prefab the test checks the request and drives the logic under it.
[Collection("server")]
public class ResultTests
{
	public ResultTests(ServerFixture server) { }

	const string RESULT_PATH = "Prefabs/6_ResultItems/";

	static GameObject Anchor()
	{
		TestScene.New();
		GameObject anchor = new GameObject("Anchor");
		anchor.AddComponent<ObjectManager>();
		anchor.AddComponent<scene_Controller>().enabled = false;
		UserData.id = 1;
		BandInfo band = new BandInfo();
		band.setBandOne(Dict("{\"band_id\":1,\"band_name\":\"Band 1\",\"band_level\":10,\"max_level\":20,\"band_exp\":450,\"chara_list\":[{\"chara_id\":101}]}"));
		BandData.bandList[1] = band;
		MusicData.musicList[101] = new MusicInfo { id = 101, band_id = 1, title = "Song 101", jacket_name = "jacket_101" };
		SelectStageData.band_id = 1;
		return anchor;
	}

	static Dictionary<string, object> Dict(string json) { return Json.Deserialize(json) as Dictionary<string, object>; }

	// a screen as its prefab holds it: each widget, object and part it names, under it
	static T Make<T>(GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null) go.transform.parent = parent.transform;
		T screen = go.AddComponent<T>();
		Wire(screen, 2);
		return screen;
	}

	static void Wire(Component screen, int depth)
	{
		for (Type t = screen.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				Type type = f.FieldType;
				if (type.IsArray) { if (f.GetValue(screen) == null) f.SetValue(screen, Array.CreateInstance(type.GetElementType(), 0)); continue; }
				if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || f.GetValue(screen) as UnityEngine.Object != null) continue;
				GameObject child = new GameObject(f.Name);
				child.transform.parent = screen.transform;
				if (type == typeof(GameObject)) f.SetValue(screen, child);
				else if (type == typeof(Transform)) f.SetValue(screen, child.transform);
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				{
					Component part = child.AddComponent(type);
					f.SetValue(screen, part);
					if (depth > 0 && part is MonoBehaviour) Wire(part, depth - 1);
				}
			}
	}

	// runs code that goes on until the first prefab the project does not hold
	static void UpToMissingPrefab(Action action)
	{
		try { action(); }
		catch (ArgumentException e) when (e.Message.Contains("instantiate is null")) { }
	}

	static bool RunUntil(Func<bool> done) { return Engine.Run(done, 3000, realTime: true); }

	static bool Asked(string prefab) { lock (Resources.Requested) return Resources.Requested.Contains(prefab); }

	static List<string> Calls(int from) { return Debug.Lines.Skip(from).Where(l => l.StartsWith("connect ")).Select(l => l.Substring(l.IndexOf("/1/") + 3)).ToList(); }

	// ---------------------------------------------------------------
	// Job 1: the stage result
	// ---------------------------------------------------------------

	// the stage played and how the play went, as the play leaves it for the result
	static OtoStageResult Played(int in_score, bool in_cleared)
	{
		StageInfo stage = new StageInfo();
		stage.setStageOne(Dict("{\"stage_id\":1001,\"music_id\":101,\"track_number\":1,\"clear_point\":100000}"));
		SelectStageData.stage = stage;
		SelectStageData.stage_id = 1001;
		OtoStageResult play = new OtoStageResult { ScoreBase = in_score, NumGreatPerformance = 300, NumGoodPerformance = 2, NumMaxCombo = 302, StageCleared = in_cleared };
		OtoGameLauncher.Instance.StageResult = play;
		return play;
	}

	static result_Controller ResultScreen(GameObject anchor)
	{
		GameObject panel = new GameObject("06_PanelResult");
		panel.transform.parent = anchor.transform;
		return panel.AddComponent<result_Controller>();
	}

	[Fact]
	public void StageResultSendsThePlayTakesItsGiftsAndChallengesAndGoesBackToTheMainMenu()
	{
		GameObject anchor = Anchor();
		OtoStageResult play = Played(650000, true);
		UserData.oto_play_date = DateTime.MinValue;
		UserData.itemList = new[] { new ItemInfo { id = 3, name = "Pick", item_cnt = 2 } };
		UserData.soundoll = 1000;
		int from = Debug.Lines.Count;
		result_Controller result = ResultScreen(anchor);
		Assert.True(RunUntil(() => Asked(RESULT_PATH + "60_ResultEffect")));

		// a play started long ago gets a new token first; the quest challenge cleared asks for the quests again
		Assert.Equal(new[] { "index/start2", "quest/getStageOne", "game/resultGame", "band/getUserBandList", "quest/getQuest" }, Calls(from));
		Assert.Null(OtoGameLauncher.Instance.StageResult);
		Assert.Equal(OtoStageResult.RANK.A, play.Rank);
		Assert.True(play.IsPerfectCombo);
		Assert.Equal(1300, UserData.soundoll);
		Assert.Equal(new[] { 3, 3, 8, 1 }, UserData.itemList.SelectMany(i => new[] { i.id, i.item_cnt }));
		Assert.Equal(new[] { "3", "8" }, File.ReadAllLines(Application.temporaryCachePath + "/StageItem/getList1001"));
		Assert.Equal("Night Run", QuestData.questList[2].title_name);

		// cleared: the challenges; lost: the loser modal, whose move goes back to the main menu
		result.endResultEffects();
		UpToMissingPrefab(() => result.onPushNext());
		Assert.True(Asked(RESULT_PATH + "ChallengeModal"));
		play.StageCleared = false;
		UpToMissingPrefab(() => result.onPushNext());
		Assert.True(Asked(RESULT_PATH + "62_LoserModal"));
		result.end_LoserModal(true);
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(950000, true, false, OtoStageResult.RANK.GOD)]
	[InlineData(800000, true, false, OtoStageResult.RANK.A)]
	[InlineData(150000, true, false, OtoStageResult.RANK.D)]
	[InlineData(950000, false, false, OtoStageResult.RANK.NOT_EVALUATED_YET)]
	[InlineData(950000, true, true, OtoStageResult.RANK.NOT_EVALUATED_YET)]
	public void StageResultGradesAClearedPlayByTheStagesGradeScores(int score, bool cleared, bool givenUp, OtoStageResult.RANK rank)
	{
		GameObject anchor = Anchor();
		OtoStageResult play = Played(score, cleared);
		play.StageGivenUp = givenUp;
		UserData.oto_play_date = DateTime.Now;
		int from = Debug.Lines.Count;
		ResultScreen(anchor);
		Assert.True(RunUntil(() => Calls(from).Contains("game/resultGame")));
		Assert.Equal("quest/getStageOne", Calls(from)[0]);
		Assert.Equal(rank, play.Rank);
	}
}
