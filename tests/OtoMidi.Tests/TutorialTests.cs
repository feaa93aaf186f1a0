using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The first-run tutorial and the story scene against the stand-in server. Where a screen asks for a
// prefab, the test does what that prefab's window would do when it closes.
[Collection("server")]
public class TutorialTests : IDisposable
{
	public TutorialTests(ServerFixture server) { }

	public void Dispose() { gameConfig.endTutorialMode = true; }

	// the main scene without its boot
	static void Scene()
	{
		Anchor();
		UserData.id = 0;
	}

	// the tutorial panel's controller, stopped between the phases the test drives
	static tutrial_Controller MakeTutorial()
	{
		tutrial_Controller tutorial = Make<tutrial_Controller>("Panel_Tutorial", ObjectManager.Instance.MainAnchor.transform);
		tutorial.enabled = false;
		tutorial.setActive();
		return tutorial;
	}

	// once the step is kept, one frame of the tutorial asks for the phase's prefab
	static void NextPhase(tutrial_Controller tutorial, int step, string phase)
	{
		Assert.True(RunUntil(() => PlayerPrefs.GetInt(scene_Controller.TUTORIAL_KEY, 101) == step));
		tutorial.enabled = true;
		Engine.Step();
		tutorial.enabled = false;
		Assert.True(Asked("Prefabs/TutrialItems/" + phase));
	}

	static TutorialStoryInfo Talk(string text)
	{
		return new TutorialStoryInfo { TalkText = text, talkingSide = TutorialStoryInfo.TALKING_SIDE.LEFT, charaID1 = 1 };
	}

	static string Talking(tutrial_Controller_Phase3 phase3) { return phase3.textItem.textLabel.text; }

	[Fact]
	public void NewUserGoesFromTheBootThroughTheTutorialToTheFirstDeckAndHome()
	{
		// the boot of a new user up to the version check, which then ends
		TestScene.New();
		Player.LoadFirstScene();
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_ReGetMast")));
		scene_Controller scene = ObjectManager.Instance.sceneCon;
		scene.SendMessage("setVersionEnd");
		Assert.True(RunUntil(() => Asked(scene_Controller.PATH_PANELS + "Panel_Tutorial")));
		Assert.False(gameConfig.endTutorialMode);
		Assert.Equal("help_05.png", SceneBannerData.GetSceneBanner(ScreenID.HELP, 5).url);

		// phase 1: the story, the name, index/init makes the user, index/initRenewal2 and the step 102
		tutrial_Controller tutorial = MakeTutorial();
		NextPhase(tutorial, 101, "991_TutrialPhase1");
		var phase1 = Make<tutrial_Controller_Phase1>("991_TutrialPhase1", tutorial.transform);
		UpToMissingPrefab(phase1.SetActive);
		Assert.True(Asked("Prefabs/C_StoryItems/C9_StoryScene"));
		phase1.EndMovieEvent();
		phase1.inputName.text = "Taro";
		phase1.SendMessage("RecvNameCheckOK");
		NextPhase(tutorial, 102, "991_TutrialPhase2");
		Assert.True(Said("/1/index/initRenewal2"));
		Assert.Equal("2", PlayerPrefs.GetString(scene_Controller.USER_ID_KEY));
		Assert.Equal("Taro", PlayerPrefs.GetString("USERNAME"));

		// phase 2: the story's question, answered yes (hear the rhythm game's tutorial)
		var phase2 = Make<tutrial_Controller_Phase2>("991_TutrialPhase2", tutorial.transform);
		UpToMissingPrefab(phase2.SetActive);
		phase2.SendMessage("CallTutorial", true);
		NextPhase(tutorial, 201, "991_TutrialPhase3");

		// phase 3: talk, the help window, its four images, talk, the bromides, talk
		var phase3 = Make<tutrial_Controller_Phase3>("991_TutrialPhase3", tutorial.transform);
		foreach (Component part in new Component[] { phase3.charaItem1, phase3.charaItem2, phase3.textItem }) part.gameObject.AddComponent<common_ScaleTo>();
		phase3.bromideAnimator.bromides = new[] { new GameObject("bromide") };
		phase3.StoryTextItem1 = new[] { Talk("Hello") };
		phase3.StoryTextItem2 = Talk("A card for you");
		phase3.StoryTextItem3 = Talk("Cards make a deck");
		phase3.StoryTextItem4 = new[] { Talk("Let's play") };
		phase3.SetActive(false);
		Assert.Equal("Hello", Talking(phase3));
		UpToMissingPrefab(() => phase3.SendMessage("MakeHelpOtoGameModal"));
		Assert.True(Asked("Prefabs/TutrialItems/TutorialModal_OtoGame"));
		phase3.SendMessage("MakeHelpOtoGameModal2");
		Assert.True(RunUntil(() => Asked("Prefabs/TutrialItems/TutorialModal_OtoTutorial")));
		Assert.True(Said("Images/Various/help_04.png"));
		phase3.EndTutorialEvent();
		Assert.True(RunUntil(() => Talking(phase3) == "A card for you"));
		phase3.SendMessage("MakeBromideAnimation");
		Assert.True(RunUntil(() => Talking(phase3) == "Cards make a deck"));
		phase3.SendMessage("MakeHelpBroideModal");
		Assert.True(RunUntil(() => Talking(phase3) == "Let's play"));
		phase3.EndMovieEvent();

		// phase 4: the two event help images, then the first deck and the step 401
		NextPhase(tutorial, 301, "991_TutrialPhase4");
		var phase4 = Make<tutrial_Controller_Phase4>("991_TutrialPhase4", tutorial.transform);
		phase4.SetActive();
		Assert.True(RunUntil(() => Asked("Prefabs/TutrialItems/TutorialModal_Event")));
		phase4.EndTutorialEvent();
		Assert.True(RunUntil(() => PlayerPrefs.GetInt(scene_Controller.TUTORIAL_KEY) == 401));
		Assert.True(Said("/1/CardDeck/updateDeck"));

		// the end: the boot's user check again; its version check then opens home
		linesFrom = Debug.Lines.Count;
		tutorial.enabled = true;
		Assert.True(RunUntil(() => tutorial == null && Said("boot: version check")));
		UpToMissingPrefab(() => scene.SendMessage("setVersionEnd"));
		Assert.True(Asked(scene_Controller.PATH_PANELS + "Panel_Home"));
		Assert.False(gameConfig.endTutorialMode);
	}

	[Theory]
	[InlineData("", "文字が入力されていません")]
	[InlineData("とても長いバンドマスターの名前", "文字数が長過ぎます")]
	public void AnEmptyOrTooLongNameIsRefused(string name, string window)
	{
		Scene();
		tutrial_Controller tutorial = MakeTutorial();
		Assert.Equal(101, PlayerPrefs.GetInt(scene_Controller.TUTORIAL_KEY));
		var phase1 = Make<tutrial_Controller_Phase1>("991_TutrialPhase1", tutorial.transform);
		phase1.EndMovieEvent();
		phase1.inputName.text = name;
		UpToMissingPrefab(() => phase1.SendMessage("onPushNameDecide"));
		Assert.True(Said("window: " + window));
	}

	[Fact]
	public void SkipMakesTheFirstDeckSendsTheStatusAndLoadsTheMainMenu()
	{
		Scene();
		PlayerPrefs.SetString(scene_Controller.USER_ID_KEY, "1");
		tutrial_Controller tutorial = MakeTutorial();
		tutorial.SkipTutorial_Phase1();
		Assert.True(RunUntil(() => Application.LoadedLevels.Contains("scene_MainMenu")));
		Assert.True(Said("/1/CardDeck/updateDeck"));
		Assert.True(Said("/1/tutorial/updateStatus"));
		Assert.Equal(601, PlayerPrefs.GetInt(scene_Controller.TUTORIAL_KEY));
	}

	// what the boot opens by the tutorial's step kept (0: none kept, a user from before)
	[Theory]
	[InlineData(201, "Panel_Tutorial", false)]
	[InlineData(401, "Panel_Home", false)]
	[InlineData(0, "Panel_Home", true)]
	public void BootOpensTheTutorialWhileItsPhasesAreLeft(int step, string panel, bool endTutorialMode)
	{
		Scene();
		if (step != 0) PlayerPrefs.SetInt(scene_Controller.TUTORIAL_KEY, step);
		UpToMissingPrefab(() => ObjectManager.Instance.sceneCon.SendMessage("setVersionEnd"));
		Assert.True(RunUntil(() => Asked(scene_Controller.PATH_PANELS + panel)));
		Assert.Equal(endTutorialMode, gameConfig.endTutorialMode);
	}

	[Fact]
	public void StoryShowsItsStepsOneByOneThenAsksAndTellsTheCaller()
	{
		Scene();
		Receiver caller = new GameObject("caller").AddComponent<Receiver>();
		story_Controller story = Make<story_Controller>("C9_StoryScene");
		bool? answer = null;
		story.SetActiveWithModal(2, caller.gameObject, "Listen?", ok => answer = ok);

		// step 1: the first character talks; there is no second
		Assert.True(RunUntil(() => story.charaItem1.charaTexture.mainTexture != null));
		Assert.Equal("Welcome to the live house!", story.textItem.textLabel.text);
		Assert.True(story.textItem.tailChara1.activeSelf);
		Assert.False(story.charaItem2.charaTexture.gameObject.activeSelf);
		Texture first = story.charaItem1.charaTexture.mainTexture;

		// step 2: the second comes in masked; a tap while its portrait loads is not taken
		story.onPushNext();
		story.onPushNext();
		Assert.True(RunUntil(() => story.charaItem2.charaTexture.mainTexture != null));
		Assert.Equal("Who is that?", story.textItem.textLabel.text);
		Assert.Equal(Color.black, story.charaItem2.charaTexture.color);
		Assert.Same(first, story.charaItem1.charaTexture.mainTexture);

		// step 3: no text, no bubble; then the question, whose OK tells the caller
		story.onPushNext();
		Assert.False(story.textItem.gameObject.activeSelf);
		UpToMissingPrefab(story.onPushNext);
		Assert.True(Said("window: Listen?"));
		Assert.DoesNotContain("EndMovieEvent", caller.got);
		story.recvOK_Message();
		Assert.Contains("EndMovieEvent", caller.got);
		Assert.True(answer);
	}
}
