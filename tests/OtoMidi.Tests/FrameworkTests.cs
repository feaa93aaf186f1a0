/*
 * Exercises the game's server-call controllers against the shared server fixture. Each test builds
 * a scene with a Receiver and a controller, starts a call, and uses RunUntil to wait until the
 * receiver has got an expected message or a prefab has been asked for. Results are then checked in
 * static game state (UserData, Cache, DeckData, ObjectManager) and in the Debug lines and server
 * calls recorded after a marked index. Putting the class in the "server" collection keeps xUnit
 * from running it in parallel with other tests of that collection. That matters because they share
 * statics such as Resources.Held, PlayerPrefs and gameConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

[Collection("server")]
public class FrameworkTests
{
	/// <summary>
	/// xUnit passes in the collection's shared ServerFixture instance here.
	/// </summary>
	public FrameworkTests(ServerFixture server) { }

	// the main scene without its boot, a receiver and a server-call object
	static (Receiver, T) Scene<T>() where T : common_Controller
	{
		Anchor();
		// The receiver object is named "receiver" because the stamina test passes that name as a
		// string instead of the object.
		return (new GameObject("receiver").AddComponent<Receiver>(), new GameObject("call").AddComponent<T>());
	}

	[Fact]
	public void BootRunsAgainstTheServerUpToTheFirstMissingPrefab()
	{
		TestScene.New();
		// Marks where this run's log starts, so BootSteps and Calls ignore lines from earlier
		// tests.
		int from = Debug.Lines.Count;
		// Holding the ReGetMast prefab lets the first boot go past it to the tutorial panel.
		// Clearing it afterwards makes the second boot stop at the request for it.
		Resources.Held["Prefabs/D_ConnectObjects/00_ReGetMast"] = new GameObject("00_ReGetMast").AddComponent<CommonReGetMaster>().gameObject;
		Player.LoadFirstScene();
		bool done = RunUntil(() => Asked(scene_Controller.PATH_PANELS + "Panel_Tutorial"));
		Resources.Held.Clear();
		Assert.True(done);
		// A fresh user takes the new-user and master-data steps before the version check, in this
		// order.
		Assert.Equal(new[] { "boot: user check", "boot: new user", "boot: master data", "boot: version check", "boot: done" }, BootSteps(from));
		// the version check keeps the master data the boot got
		Assert.Single(Calls(from), c => c == "master/getEnc");
		Assert.Equal(5, Cache.mst.attr.Length);

		// a known user (the tutorial keeps the id): user data, the master kept, the version check
		PlayerPrefs.SetString(scene_Controller.USER_ID_KEY, "1");
		// The engine is reset, but PlayerPrefs still holds the stored id, so this boot takes the
		// known-user branch.
		Engine.Reset();
		from = Debug.Lines.Count;
		Player.LoadFirstScene();
		Assert.True(RunUntil(() => Asked("Prefabs/D_ConnectObjects/00_ReGetMast")));
		// No master-data step here: the known user keeps the master data from the first boot.
		Assert.Equal(new[] { "boot: user check", "boot: user data of 1", "boot: version check" }, BootSteps(from));
		Assert.True(UserData.stamina_max > 0);
		Assert.Contains(UserData.itemList, i => i.id == 3);
	}

	/// <summary>
	/// Keeps only the "boot:" lines logged after from, so other log output doesn't disturb the
	/// order being compared.
	/// </summary>
	static List<string> BootSteps(int from) { return Debug.Lines.Skip(from).Where(l => l.StartsWith("boot:")).ToList(); }

	[Theory]
	[InlineData(100, "Prefabs/D_ConnectObjects/00_ReGetMast")]
	[InlineData(99, common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL)]
	public void VersionCheckGivesTheUpdateNoticeOnlyForANewerVersion(int appVersion, string prefab)
	{
		// At app version 100 the check moves on to the ReGetMast prefab. At 99 it asks for the
		// message modal instead.
		var (receiver, version) = Scene<scene_Controller_VersionDat>();
		// APP_VERSION_CODE is static, so it is restored in finally even when the assertion fails,
		// leaving it intact for later tests.
		int saved = gameConfig.APP_VERSION_CODE;
		gameConfig.APP_VERSION_CODE = appVersion;
		try
		{
			version.getVersionData(receiver.gameObject, true);
			Assert.True(RunUntil(() => Asked(prefab)));
		}
		finally { gameConfig.APP_VERSION_CODE = saved; }
	}

	[Fact]
	public void StaminaBannersChallengesDecksStudiosAndTourAreRead()
	{
		var (receiver, stamina) = Scene<scene_Controller_StaminaDat>();
		stamina.getStaminaChk("receiver");
		Assert.True(RunUntil(() => receiver.got.Contains("EndHeartCheck")));
		Assert.Equal(25, UserData.stamina);

		// One file named like a server banner and one stray file are put in the banner cache
		// before the call.
		string bannerDir = Path.Combine(Application.temporaryCachePath, "banner", "title");
		Directory.CreateDirectory(bannerDir);
		File.WriteAllText(Path.Combine(bannerDir, "banner_001.png"), "new");
		File.WriteAllText(Path.Combine(bannerDir, "old.png"), "old");
		new GameObject("banner").AddComponent<scene_Controller_getBanner>().getBannerData(receiver.gameObject);
		Assert.True(RunUntil(() => receiver.got.Contains("getBannerInfo")));
		Assert.Equal(2, ((TitleBannerInfo[])receiver.last).Length);
		// Only the server's banner file is left, so getBannerData deletes cached files not in the
		// server's list.
		Assert.Equal(new[] { "banner_001.png" }, Directory.GetFiles(bannerDir).Select(Path.GetFileName));

		new GameObject("challenge").AddComponent<scene_Controller_getChallenge>().getChallengeInfo(1, receiver.gameObject);
		Assert.True(RunUntil(() => receiver.got.Contains("setChallenge")));
		// The first challenge comes back cleared and the second not.
		Assert.Equal(new[] { true, false }, ((ChallengeInfo[])receiver.last).Select(c => c.clear_flg));

		bool decks = false, studios = false, tour = false;
		Dictionary<int, AreaInfo> miniEvents = null, areas = null;
		// All five calls are started before any is waited for, so they are in flight at the same
		// time.
		new GameObject("deck").AddComponent<scene_Controller_getDeckData>().getDeckData(() => decks = true);
		new GameObject("studio").AddComponent<scene_Controller_GetStudio>().getStudioData(() => studios = true);
		new GameObject("tour").AddComponent<Scene_Controller_GetTour>().getTourData(() => tour = true);
		// Type 2 yields the mini-event areas (keyed 101) and type 1 the normal areas (keyed 1).
		new GameObject("mini").AddComponent<Scene_Controller_GetTour>().getTourMasterData(2, list => miniEvents = list);
		new GameObject("areas").AddComponent<Scene_Controller_GetTour>().getTourMasterData(1, list => areas = list);
		Assert.True(RunUntil(() => decks && studios && tour && miniEvents != null && areas != null));
		Assert.NotEmpty(DeckData.deckList[0].cardList.Where(c => c.seq_id != 0));
		Assert.NotEmpty(ObjectManager.Instance.dataManager.studioDat.studioList);
		Assert.NotEmpty(ObjectManager.Instance.dataManager.tourDat.tourList);
		Assert.Contains(101, miniEvents.Keys);
		Assert.Contains(1, areas.Keys);
	}

	[Theory]
	[InlineData("invite", "UpdateActionReturn")]
	[InlineData("delete", "setReturnFriendCnt")]
	[InlineData("apply", "UpdateActionReturn")]
	public void FriendActionsTellTheScreen(string action, string message)
	{
		var (receiver, friend) = Scene<scene_Controller_FriendUpdate>();
		if (action == "invite") friend.Update_InviteID(receiver.gameObject, "INV123");
		else if (action == "delete") friend.Update_List_FriendDelete(receiver.gameObject, "2");
		else friend.Update_Search_Friend_Request(receiver.gameObject, "2");
		Assert.True(RunUntil(() => receiver.got.Contains(message)));
		// Each action first sends setReturnStr to the receiver, before its result message.
		Assert.Equal("setReturnStr", receiver.got[0]);
	}

	[Fact]
	public void MailPresentAndReadAreReceived()
	{
		var (receiver, mail) = Scene<scene_Controller_MailReceive>();
		// Receiving one present takes the batch count from 2 to 1.
		UserData.mailBatchCnt = 2;
		mail.Update_Mail_ReceivePresent(receiver.gameObject, new MailInfo { seqId = 1 });
		// the present's item count is shown in the message window
		Assert.True(RunUntil(() => Asked(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL)));
		Assert.Equal(1, UserData.mailBatchCnt);
		Assert.Contains(UserData.itemList, i => i.id == 3);

		var read = new MailInfo { seqId = 2 };
		new GameObject("read").AddComponent<scene_Controller_MailReceive>().Update_Mail_ReceiveFriend(receiver.gameObject, read);
		Assert.True(RunUntil(() => receiver.got.Contains("receiveMailEnd")));
		// Reading a friend mail hands the same MailInfo instance back with receiveMailEnd.
		Assert.Same(read, receiver.last);
	}

	[Fact]
	public void DeviceTransferIsIssuedCancelledAndClaimed()
	{
		var (receiver, transfer) = Scene<scene_Controller_ModelChange>();
		transfer.Update_ModelChg_Issue(receiver.gameObject, "", "", "", "", "");
		Assert.True(RunUntil(() => receiver.got.Contains("UpdateActionReturn")));
		Assert.Equal("AB12CD34", receiver.last);

		// Cleared so the next wait needs a fresh UpdateActionReturn and can't match the one from
		// the issue.
		receiver.got.Clear();
		transfer.Update_ModelChg_Cancel(receiver.gameObject, "1", true);
		Assert.True(RunUntil(() => receiver.got.Contains("UpdateActionReturn")));
		Assert.Equal("1", receiver.last);

		// Claiming with the code the issue returned gives TransferIdMatched.
		transfer.Update_ModelChg_End(receiver.gameObject, "AB12CD34");
		Assert.True(RunUntil(() => receiver.got.Contains("TransferIdMatched")));
		Assert.Equal("1", receiver.last);
	}

	[Fact]
	public void ErrorWindowsOkTakesTheScreensFailurePath()
	{
		var (receiver, onedari) = Scene<scene_Controller_CallONEDARI>();
		// The message modal prefab is held so each failure can open its error window.
		Hold<message_Controller>(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL);
		// Presses OK on the open error window and steps the engine once, so the screen's failure
		// callback runs before the next case.
		Action ok = () => { ObjectManager.Instance.MainAnchor.GetComponentInChildren<message_Controller>().onPushOK(); Engine.Step(); };
		try
		{
			// no friend to ask for hearts, an expired present, a friend request to nobody
			SetField(onedari, "called_obj", receiver.gameObject);
			onedari.missedUpdate(Dict("{\"result\":-3}"));
			ok();
			var mail = new GameObject("mail").AddComponent<scene_Controller_MailReceive>();
			SetField(mail, "called_obj", receiver.gameObject);
			SetField(mail, "syori_type", scene_Controller_MailReceive.SYORI_TYPE.GET_PRESENT);
			mail.missedUpdate(Dict("{\"result\":-3}"));
			ok();
			var friend = new GameObject("friend").AddComponent<scene_Controller_FriendUpdate>();
			SetField(friend, "called_obj", receiver.gameObject);
			SetField(friend, "syori_status", 11);
			friend.missedUpdate(Dict("{\"result\":-99}"));
			ok();
			// One message per OK, in the order the three failures were raised.
			Assert.Equal(new[] { "end_Onedari_NG", "receivedMissData", "receivedMissData" }, receiver.got);

			// the friend limit cannot be raised
			bool raised = false;
			FriendSpreadExpand friends = Make<FriendSpreadExpand>("303_FriendSpreadModal");
			friends.SetActive(() => raised = true);
			// A failed update followed by OK must not call the callback given to SetActive.
			friends.failedUpdateData(null);
			ok();
			Assert.False(raised);
		}
		finally { Resources.Held.Clear(); }
	}

	[Fact]
	public void HeartRequestAndDeviceToken()
	{
		var (receiver, onedari) = Scene<scene_Controller_CallONEDARI>();
		onedari.setActive(receiver.gameObject);
		// The heart request is done once the "ONEDARI" key is written to PlayerPrefs.
		Assert.True(RunUntil(() => PlayerPrefs.HasKey("ONEDARI")));

		new GameObject("token").AddComponent<scene_Controller_DeviceToken>().Update_Token(receiver.gameObject);
		// Checked with no RunUntil, so Update_Token reports to the receiver before it returns.
		Assert.Contains("successedDeviceToken", receiver.got);
	}
}
