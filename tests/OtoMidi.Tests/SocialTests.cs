using System;
using System.Collections.Generic;
using System.Linq;
using com.adjust.sdk;
using UnityEngine;
using Xunit;
using static TestScene;

// The friend, mail, account, web and analytics parts against the stand-in server.
[Collection("server")]
public class SocialTests
{
	public SocialTests(ServerFixture server) { }

	const string FRIEND_ITEMS = "Prefabs/4_FriendItems/";

	// a window the game opens: its prefab is not held, so opening it fails after the message is logged
	static void Window(Action push, string message)
	{
		Assert.ThrowsAny<Exception>(push);
		Assert.Equal(1, TimesSaid("window: " + message));
	}

	// the main scene without its boot, with the friend panel open
	static FriendController Scene()
	{
		GameObject anchor = Anchor();
		UserData.FriendCnt = 2;
		UserData.FriendMax = 30;
		return Make<FriendController>("Panel_Friend", anchor.transform);
	}

	static FriendInfo Friend(int friendCount)
	{
		var info = new FriendInfo();
		info.setFriendData(new Dictionary<string, object> {
			{ "user_id", 2L }, { "nickname", "Friend 2" }, { "last_play_date", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss") },
			{ "friend_count", (long)friendCount }, { "friend_max", 30L },
			{ "leader_card", new Dictionary<string, object> { { "attribute", 1L }, { "leader_skill", new Dictionary<string, object> { { "description", "Red soul up" } } } } } });
		return info;
	}

	[Fact]
	public void FriendSearchFindsPlayersByNameOrIdAndSendsARequest()
	{
		FriendController panel = Scene();
		FriendSearch search = Make<FriendSearch>(FriendSearch.PREFAB_NAME, panel.transform);
		search.setActive();
		Assert.Equal(FriendController.MenuType.FRIEND_SEARCH, panel.menuIndex);
		Assert.Equal(new[] { "2", "30" }, new[] { search.labelFriendNumCurrent.text, search.labelFriendNumMax.text });

		// by name, ten at a time: the list's load-more button asks for the next ten
		search.inputName.text = "Friend";
		search.SendMessage("OnFriendSearchNameButton");
		Assert.True(RunUntil(() => Asked(FRIEND_ITEMS + FriendSearchList.PREFAB_NAME)));
		FriendSearchList list = Make<FriendSearchList>(FriendSearchList.PREFAB_NAME, panel.transform);
		list.OnListAddButton();
		Assert.True(RunUntil(() => Asked(FRIEND_ITEMS + FriendListRecord.PREFAB_NAME)));
		Assert.Equal(2, TimesSaid("player/searchUserByNickname"));

		// back to the search: an ID is 9 characters; the error window's OK lets the buttons work again
		list.SendMessage("onPushBackButton");
		search.inputId.text = "12345";
		Window(() => search.SendMessage("OnFriendSearchIDButton"), "９桁の数字を入力してください");
		search.SendMessage("OnErrorModalClose");
		search.inputId.text = "123456789";
		search.SendMessage("OnFriendSearchIDButton");
		Assert.True(RunUntil(() => TimesSaid("InstantiateObjects " + FRIEND_ITEMS + FriendSearchList.PREFAB_NAME) == 2));
		Assert.Equal(1, TimesSaid("player/searchUserByInviteCode"));

		// the chosen player, and the request
		FriendSearchRequestModal modal = Make<FriendSearchRequestModal>(FriendSearchRequestModal.PREFAB_NAME, panel.transform);
		modal.setActive(Friend(10));
		Assert.Equal(new[] { "Friend 2", "fire", "Red soul up", "3 日前" }, new[] { modal.nameLabel.text, modal.soulIcon.spriteName, modal.skillTextLabel.text, modal.labelLastLogin.text });
		modal.SendMessage("OnRequestButton");
		Assert.True(RunUntil(() => TimesSaid("window: フレンド申請しました") == 1));
		Assert.Equal(1, TimesSaid("FriendFunction/applyFriend"));
	}

	[Theory]
	[InlineData(30, 2, "相手のフレンド上限がいっぱいです")]
	[InlineData(10, 30, "フレンド上限に達しているため\nフレンドになれませんでした")]
	public void FriendRequestIsRefusedWhenEitherSideIsFull(int theirFriends, int myFriends, string message)
	{
		FriendController panel = Scene();
		UserData.FriendCnt = myFriends;
		FriendSearchRequestModal modal = Make<FriendSearchRequestModal>(FriendSearchRequestModal.PREFAB_NAME, panel.transform);
		modal.setActive(Friend(theirFriends));
		Window(() => modal.SendMessage("OnRequestButton"), message);
		Engine.Run(5);
		Assert.Equal(0, TimesSaid("FriendFunction/applyFriend"));
	}

	[Fact]
	public void MailIsListedReadDeletedRepliedAndSent()
	{
		FriendController panel = Scene();
		MailBox box = Make<MailBox>(MailBox.PREFAB_NAME, panel.transform);
		box.setActive();
		Engine.Step();
		Assert.Equal(FriendController.MenuType.MAIL_BOX, panel.menuIndex);
		box.SendMessage("OnReceiveListButton");
		Assert.True(RunUntil(() => Asked(FRIEND_ITEMS + MailList.PREFAB_NAME)));

		// the list: 12 mails, none shown yet, so its load-more button shows; pushed, the box asks for more
		MailList list = Make<MailList>(MailList.PREFAB_NAME, panel.transform);
		list.mailListParent.AddComponent<UIGrid>();
		list.dragPanel.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 600f, 800f);
		list.dragPanel.AddComponent<UIDraggablePanel>();
		list.setActive(new List<MailInfo>(), "受信メール一覧", 12, MailRecord.MailType.RECEIVE);
		Assert.True(list.objectListAddButton.activeSelf);
		list._onAddGetMail = box.OnAddGetMail;
		list.OnListAddButton();
		Assert.True(RunUntil(() => Asked(FRIEND_ITEMS + MailRecord.PREFAB_NAME)));

		// an unread mail from a friend: opening it marks it read
		var mail = new MailInfo(new Dictionary<string, object> {
			{ "seq_id", 11L }, { "friend_id", 2L }, { "nickname", "Friend 2" }, { "title", "Hello" }, { "comment", "Thanks!" },
			{ "send_date", DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss") }, { "read_flg", 0L } });
		MailRecord record = Make<MailRecord>(MailRecord.PREFAB_NAME, list.mailListParent.transform);
		record.setActive(mail, 0, MailRecord.MailType.RECEIVE, panel);
		Assert.Equal(new[] { "Friend 2", "Hello", "5 時間前" }, new[] { record.labelMailTitle.text, record.labelMailSubject.text, record.labelReceivedDate.text });
		MailRecord opened = null;
		record._onMailOpen = r => opened = r;
		record.SendMessage("OnMailOpenButton");
		Assert.True(RunUntil(() => opened != null));
		Assert.True(mail.readed);
		Assert.False(record.objectNewMark.activeSelf);

		// read: a friend's mail can be answered
		ShowMailModal show = Make<ShowMailModal>(ShowMailModal.PREFAB_NAME, panel.transform);
		show.setActive(record);
		Assert.Equal(new[] { "受信メール", "Thanks!" }, new[] { show.lblHeadliner.text, show.labelBody.text });
		Assert.True(show.objectReplyButton.activeSelf);
		Assert.ThrowsAny<Exception>(() => show.SendMessage("OnReplyButton"));
		Assert.True(Asked(FRIEND_ITEMS + SendMailModal.PREFAB_NAME));

		// the answer: a message is needed
		SendMailModal send = Make<SendMailModal>(SendMailModal.PREFAB_NAME, panel.transform);
		send.SetActive(2, "Friend 2");
		Window(() => send.SendMessage("OnSendButton"), "メッセージが未入力です");
		send.labelMessage.text = "See you!";
		send.SendMessage("OnSendButton");
		Assert.True(RunUntil(() => TimesSaid("window: メッセージを送信しました") == 1));

		// deleted (the window's yes): the list is got again
		show = Make<ShowMailModal>(ShowMailModal.PREFAB_NAME, panel.transform);
		show.setActive(record);
		show._onDeleteMailButton = list.OnDeleteMailButton;
		show.SendMessage("OnPopWindowOK_DeleteMail");
		Assert.True(RunUntil(() => TimesSaid("InstantiateObjects " + FRIEND_ITEMS + MailRecord.PREFAB_NAME) == 2));
		Assert.Equal(new[] { 1, 3 }, new[] { TimesSaid("present/deletePresent"), TimesSaid("FriendMail/getMessageList") });
		Assert.True(record == null);

		// the sent mail
		box.setActive();
		box.SendMessage("OnSendListButton");
		Assert.True(RunUntil(() => TimesSaid("present/getSendMessage") == 1 && TimesSaid("InstantiateObjects " + FRIEND_ITEMS + MailRecord.PREFAB_NAME) == 3));
	}

	// the stand-in server has no TLS: the account calls go to the secure address over plain HTTP
	static void PlainSecureAddress()
	{
		serverConfig._currentServer = new serverConfig.ServerInfo("http://api.app.example/", "1/", "http://auth.app.example/1/", "http://cdn.app.example/download/", "TEST");
	}

	[Fact]
	public void AccountIsTakenOverAndItsPasswordChanged()
	{
		Scene();
		PlainSecureAddress();
		try
		{
			AccountLogin login = Make<AccountLogin>("AccountLogin");
			Engine.Step();
			Assert.False(login.checkInputForm.accountTable.activeSelf);
			login.checkInputForm.inputIdLabel.text = "123456789";
			login.checkInputForm.inputPasswordLabel.text = "secret123";
			string newUser = null;
			login.SetActive(null, null, id => newUser = id);
			login.SendMessage("OnAccountLogin");
			Assert.True(RunUntil(() => newUser != null));
			Assert.Equal("2", newUser);

			// the new password is checked before it is sent
			ChangePassword change = Make<ChangePassword>("ChangePassword");
			change.SetActive(null, null, "123456789", null);
			change.checkInputForm.inputPasswordLabel.text = "short";
			Window(() => change.SendMessage("OnChangePassword"), "パスワードは半角英数字8～16文字で入力してください。");
			change.checkInputForm.inputPasswordLabel.text = "longer1234";
			change.SendMessage("OnChangePassword");
			Assert.True(RunUntil(() => TimesSaid("window: パスワードを変更しました。") == 1));
			Assert.Equal(1, TimesSaid("connect http://auth.app.example/1/sbrPortal/changePassword"));
		}
		finally { serverConfig._currentServer = null; }
	}

	[Fact]
	public void LineTwitterWebViewAndCheckInNotice()
	{
		Scene();
		// LINE: through the Android bridge, which has no device here
		new LinePlugin().Post_Android("A new stage!", new GameObject("callback"));
		Assert.Equal(1, TimesSaid("LineAccess.Post (no device)"));

		// the campaign's Twitter re-post: no user is signed in, so the user is asked, and the sign-in fails
		GameObject campaign = new GameObject("campaign");
		campaign.AddComponent<MenuCampaignController>();
		WebTwitterBefregController web = campaign.AddComponent<WebTwitterBefregController>();
		Window(() => web.SendMessage("TwitterSetActive"), "Twitter認証をしますか？");
		web.SendMessage("TwitterConnectCallBack");
		Assert.Equal(1, TimesSaid("## WebTwitterBefregController Failed"));
		Assert.Equal(0, TimesSaid("Twitter: post"));

		// the debug web view sits inside its frame; the page's "close" closes it
		DebugDispWebview view = Make<DebugDispWebview>("webview");
		view.defaultURL = "http://web.app.example/debug";
		view.tran_base.localPosition = new Vector3(0f, 50f, 0f);
		view.tran_base.localScale = new Vector3(400f, 600f, 1f);
		Engine.Step();
		WebViewObject page = view.GetComponent<WebViewObject>();
		Assert.Equal("http://web.app.example/debug", page.url);
		Assert.Equal(new Vector4(140f, 328f, 155f, 338f), page.margins);
		Assert.True(page.visibility);
		view.SendMessage("CallFromJS", "close");
		Engine.Step();
		Assert.True(view == null);

		// the check-in gift notice lists the gifts; closed, it closes the news detail under it
		GameObject news = new GameObject("news");
		NewsDetailManager detail = Make<NewsDetailManager>("511_NewsDetail", news.transform);
		NewsDetailComplete notice = Make<NewsDetailComplete>("notice", news.transform);
		notice.setActive(new List<object> { new Dictionary<string, object> { { "item_name", "Heart" }, { "item_count", 3L } } });
		string nl = Environment.NewLine;
		Assert.Equal("チェックインしてくれてありがとう。" + nl + nl + "・Heart X 3" + nl + nl + "プレゼントボックスから受け取ってね。", notice.NewsDetailText.text);
		notice.EraseNewsDetailComplete();
		Engine.Step();
		Assert.True(notice == null && detail == null);
	}

	[Fact]
	public void AdjustTracksTutorialPurchasesAndDailyAndMonthlyUsers()
	{
		Scene();
		var settings = new AdjustSettings();
		foreach (string name in new[] { "TutorialStep_1", "DAU", "MAU", "stone_120", "first_stone_120" })
			settings.adjustEvents.Add(new AdjustSettings.AdjustEventSetting { name = name, adjustData = new AdjustSettings.AdjustData { token = "t_" + name, isWallet = name.Contains("stone") } });
		Resources.Held["Adjust/AdjustSettings"] = settings;
		try
		{
			AdjustManager adjust = AdjustManager.Instance;
			adjust.AdjustTutorial(1);
			adjust.AdjustTutorial(2);
			Assert.Equal(1, TimesSaid("track adjust name : TutorialStep_"));

			// the first purchase is tracked twice, once as the first
			adjust.AdjustWallet("stone_120", 120);
			adjust.AdjustWallet("stone_120", 120);
			Assert.Equal(1, TimesSaid("track adjust name : first_stone_120 token : t_first_stone_120 is wallet : True price : 120"));
			Assert.Equal(2, TimesSaid("track adjust name : stone_120 "));

			// a user counts once a day and once a month
			PlayerPrefs.SetString("LoginDateTimeDAU", UserData.server_date.AddDays(-1).ToString("yyyy/MM/dd"));
			PlayerPrefs.SetString("LoginDateTimeMAU", UserData.server_date.ToString("yyyy/MM/dd"));
			adjust.AdjustDAU();
			adjust.AdjustDAU();
			adjust.AdjustMAU();
			Assert.Equal(1, TimesSaid("track adjust name : DAU"));
			Assert.Equal(0, TimesSaid("track adjust name : MAU"));
		}
		finally { Resources.Held.Remove("Adjust/AdjustSettings"); }
	}
}
