/*
 * Each test clears the held prefabs, holds the prefab of one panel, calls setPanelMove, and then
 * waits for the next prefab the panel asks for. Roots registered in ObjectManager and the server
 * calls logged after a marked Debug line show how far the panel got. Later steps hold more prefabs
 * and push buttons by SendMessage to follow a panel into its sub-screens. Leaving a prefab unheld
 * is how a test marks where the flow should stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

// The main menu's panels: scene_Controller opens a panel (its prefab held here) and starts the
// panel's root screen, which makes its server calls and asks for its first page.
[Collection("server")]
public class PanelTests : IDisposable
{
	public PanelTests(ServerFixture server) { }

	/// <summary>
	/// xUnit calls Dispose after each test, so held prefabs never carry into the next test of the
	/// collection.
	/// </summary>
	public void Dispose() { Resources.Held.Clear(); }

	static scene_Controller Scene()
	{
		Anchor();
		// Cleared after Anchor so a test finds only the prefabs it holds itself.
		Resources.Held.Clear();
		return ObjectManager.Instance.sceneCon;
	}

	static T Panel<T>(string name) where T : Component { return Hold<T>(scene_Controller.PATH_PANELS + name); }

	[Fact]
	public void BandPanelStartsTheBandMenu()
	{
		scene_Controller scene = Scene();
		Panel<BandController>("Panel_Mumon");
		UpToMissingPrefab(() => scene.setPanelMove(scene_Controller.ACTIVE_PANEL.MUMON));
		Assert.NotNull(ObjectManager.Instance.BandRoot);
		Assert.True(Asked("Prefabs/D_ConnectObjects/00_DatMaster"));
	}

	[Fact]
	public void TourPanelStartsTheTourMapOnItsAreas()
	{
		scene_Controller scene = Scene();
		Panel<TourController>("Panel_Tour");
		int from = Debug.Lines.Count;
		scene.setPanelMove(scene_Controller.ACTIVE_PANEL.TOUR);
		Assert.True(RunUntil(() => Asked("Prefabs/1_TourItems/new/11_1_NormalAreaSelect")));
		Assert.Contains("tour/getTour", Calls(from));
		// The TourController found under MainAnchor is the one registered as TourRoot2.
		Assert.Same(ObjectManager.Instance.TourRoot2, ObjectManager.Instance.MainAnchor.GetComponentInChildren<TourController>());
	}

	[Fact]
	public void BingoPanelStartsTheMissionBingo()
	{
		scene_Controller scene = Scene();
		Panel<BingoPanelController>("Panel_P_bingo");
		scene.setPanelMove(scene_Controller.ACTIVE_PANEL.P_BINGO);
		Assert.True(RunUntil(() => Asked("Prefabs/12_BingoITems/13_BingoMain")));
	}

	[Fact]
	public void FriendPanelMenuOpensTheSearchAndTheMailBoxAndComesBack()
	{
		scene_Controller scene = Scene();
		Panel<FriendController>("Panel_Friend");
		// The search prefab is held but the mail box prefab is not, so the mail box push stops at
		// the request for it.
		Hold<FriendSearch>("Prefabs/4_FriendItems/" + FriendSearch.PREFAB_NAME);
		scene.setPanelMove(scene_Controller.ACTIVE_PANEL.FRIEND);
		FriendController friend = ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();

		friend.SendMessage("OnPushFriendSearch");
		// Opening the search hides the friend menu; the back button shows it again and resets the
		// menu index.
		Assert.False(friend.friendMenu.activeSelf);
		Assert.Equal(FriendController.MenuType.FRIEND_SEARCH, friend.menuIndex);
		friend.GetComponentInChildren<FriendSearch>().onPushBackButton();
		Assert.True(friend.friendMenu.activeSelf);
		Assert.Equal(FriendController.MenuType.MENU, friend.menuIndex);

		UpToMissingPrefab(() => friend.SendMessage("OnPushMailBox"));
		Assert.True(Asked("Prefabs/4_FriendItems/" + MailBox.PREFAB_NAME));
	}

	[Fact]
	public void TourEventPanelShowsTheMiniEventsAndBannersThatLeadToTheirEvents()
	{
		scene_Controller scene = Scene();
		AddMusic(101, 1);
		AddMusic(201, 2);
		foreach (int id in new[] { 1, 2 })
		{
			BandInfo band = new BandInfo();
			// Both bands are open (open_flg 1), which lets a stage go on to the deck page.
			band.setBandOne(new Dictionary<string, object> { { "band_id", id }, { "band_name", "Band " + id }, { "open_flg", 1 } });
			BandData.bandList[id] = band;
		}
		Panel<TourEventController>("Panel_Tour_event");
		Hold<CreateEventBannerButton>("Prefabs/2_TourEventItem/EventBannerButton");
		int from = Debug.Lines.Count;
		scene.setPanelMove(scene_Controller.ACTIVE_PANEL.TOUR_EVENT);
		TourEventController panel = ObjectManager.Instance.TourEventRoot.GetComponent<TourEventController>();
		// two banners (the third has ended) and two mini-event areas
		Assert.True(RunUntil(() => panel.areaSelect.t_bannerParent.childCount == 4));
		Assert.Equal(new[] { "MiniEvent/getMiniEventData", "Event/getEventBanner" }, Calls(from).Take(2));
		// Sorted by name so the indexes used below always pick the same buttons: index 2 is an
		// area and index 0 a banner.
		var buttons = panel.areaSelect.t_bannerParent.GetComponentsInChildren<CreateEventBannerButton>().OrderBy(b => b.name).ToList();

		// an area opens the free music event on its stages; a stage of an open band goes on to the deck page
		Hold<FreeMusicEventController>("Prefabs/2_TourEventItem/FreeMusicEvent");
		Hold<TourEventFreeMusicSelect>("Prefabs/2_TourEventItem/25_FreeMusicSelect");
		Hold<CreateQuestOne>("Prefabs/2_TourEventItem/QuestButton");
		// The jacket atlas is held with a material so the stage buttons can show their icons.
		Hold<UIAtlas>("icons_Jacket").spriteMaterial = new Material(null);
		buttons[2].SendMessage("OnPushBanner");
		TourEventFreeMusicSelect select = panel.GetComponentInChildren<TourEventFreeMusicSelect>();
		Assert.True(RunUntil(() => select.stageGridObj.childCount == 2));
		CreateQuestOne[] stages = select.stageGridObj.GetComponentsInChildren<CreateQuestOne>();
		Assert.Equal(new[] { "Blossom 2", "Blossom 1" }, stages.Select(s => s.stageNameLabel.text));
		AreaInfo area = Field<AreaInfo>(select, "myArea");
		Assert.Equal(new[] { 1, 2 }, area.stageIDs.Select(id => area.stageList[id].band_id));
		// Pushing an open band's stage stops at the missing tour start prefab.
		UpToMissingPrefab(() => stages[0].SendMessage("OnPushStage"));
		Assert.True(Asked("Prefabs/1_TourItems/new/14_TourStart"));

		// a banner opens its release event's screen
		Hold<ReleaseEventController>("Prefabs/2_TourEventItem/ReleaseEvent");
		buttons[0].SendMessage("OnPushBanner");
		// The release event screen asks for the top button of its first event.
		Assert.True(RunUntil(() => Asked(ReleaseEventController.PATH_RELEASE_EVENT + "Event01/Event01_TopButton")));
		Assert.NotNull(ObjectManager.Instance.ReleaseEventRoot);
	}
}
