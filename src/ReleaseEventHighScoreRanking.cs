/*
 * Shows a modal ranking for one event stage. SetActive stores the event, the stage and the
 * friend-scene callback, fills the stage and music labels, loads the jacket atlas bundle and
 * requests ranking rows. SetRankingData parses the reply into an all-players list and a friend
 * list, and adds the player's own row to the friend list when the player has a positive rank and
 * score and at least one friend. It then sorts and numbers the friend list, fills the player's
 * labels and grade sprite, and shows the all-players panel. ChangePanel then toggles between the
 * two panels by swapping sprite depths and label values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ReleaseEventHighScoreRanking : common_Controller
{
	private int limit = 100;

	private const string HIGH_SCORE_RANKING = "HIGH SCORE RANKING";

	private const string EVENT_POINT_RANKING = "EVENT RANKING";

	//対象のイベント
	private EventInfo myEventInfo;

	//対象のステージ
	private ReleaseEventStageInfo myStage;

	/// <summary>
	/// Placeholder written into the score and rank labels whenever there is no positive value to
	/// show.
	/// </summary>
	private string emptyStr = "-----";

	private EventTypeInfo.EVENT_TYPE event_type;

	//すべてのランキング一時保存場所 
	private List<RankingInfo> allRankingList = new List<RankingInfo>();
	//フレンドランキング
	private List<RankingInfo> friendRankingList = new List<RankingInfo>();

	/// <summary>
	/// The active panel's sprites get depth 26 and the inactive panel's 25, so the active one draws
	/// on top; ChangePanel swaps the two values.
	/// </summary>
	private int activePanelDepth = 26;
	private int unActivePanelDepth = 25;

	/// <summary>
	/// Sent as the offset parameter next to limit; nothing in this class assigns it, so it is 0 and
	/// the request covers the first limit (100) rows.
	/// </summary>
	private int offset;

	//全ランキング、フレンドランキングの状態
	private const int ALL_RANKING = 1;
	private const int FRIEND_RANKING = 2;
	/// <summary>
	/// Starts at ALL_RANKING because SetRankingData shows the all-players panel first; each
	/// ChangePanel call flips it.
	/// </summary>
	private int ranking_state = ALL_RANKING;

	//ランキング表示の種類
	public UILabel rankingTitleLabel;

	public UISprite friendRankingSprite;
	public UISprite allRankingSprite;

	public UISprite friendRankingTitleSprite;
	public UISprite allRankingTitleSprite;

	public RankingPanelController allRankingPanelController;
	public RankingPanelController friendRankingPanelController;

	/// <summary>
	/// While false, ChangePanel hands the friend list to the friend panel; once true, it only
	/// reactivates that panel.
	/// </summary>
	private bool firstSetEndFlg;

	/// <summary>
	/// Set from friend_cnt in the reply; it is true when the count is missing or zero, and it makes
	/// ChangePanel open the no-friends modal.
	/// </summary>
	private bool friendEmptyFlg;

	//自分がプレイしたステージ名
	public UILabel stageNameLabel;
	//自分のスコア表示部分
	public UILabel myScoreLabel;
	/// <summary>
	/// Comes from the reply's user_rank block. It keeps its previous value (0 on first use) when
	/// the key is absent, and 0 or less means there is no result to show.
	/// </summary>
	private int myScore;
	//自分の順位
	public UILabel myRankLabel;
	private int myRank;
	//フレンドランキング時の順位保存用
	private int myFriendRank;
	//自分のランク表示用スプライト
	public UISprite myRankSprite;

	//対象ステージの曲に関連する情報
	public UISprite bandJacketSprite;
	public UILabel musicTitleLabel;
	public DisplayStarGrid starGrid;
	public UILabel bandNameLabel;

	/// <summary>
	/// The player's own row. SetMyRankingInfo fills it, and when eligible it is inserted into
	/// friendRankingList so that it sorts among the friends.
	/// </summary>
	private RankingInfo myRankingInfo = new RankingInfo();

	private Action callbackGoFriendScene;

	private void Update ()
	{
		// checkEnd is polled every frame while this component is enabled.
		checkEnd ();
	}

	//親オブジェクトからランキング設定を行う時の流れ
	//SetActive(表示したイベント情報、表示したステージ情報、フレンドシーンに移行するコールバック)
	//	→	SetRankingBase(各種テキスト表示等)
	//	→	パーツ読み込み終了コールバック
	//	→	GetRankingData()
	//	→	requestJson()
	//	→	jsonからデータの取得
	//	→	SetRankingData()
	//	→	終了

	//バックグランドで動かす処理を止めて
	//通常画面で見れるようにする
	public void SetActive (EventInfo myEventInfo, ReleaseEventStageInfo myStage, EventTypeInfo.EVENT_TYPE event_type, Action callbackGoFriendScene)
	{
		this.myEventInfo = myEventInfo;
		this.myStage = myStage;
		this.event_type = event_type;
		this.callbackGoFriendScene = callbackGoFriendScene;
		// The modal appears before the labels are filled and before either asynchronous load
		// starts.
		onModal_Appear ();
		SetRankingBase ();

		// The atlas is assigned later in setAssetsData; the jacket sprite name set in
		// SetRankingBase refers into that atlas.
		getAssetsData ("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);

		// Runs alongside the bundle load; SetRankingData or MissedGetJson is called when the
		// request finishes.
		GetRankingData ();
	}

	/**
	ジャケット画像のアトラスを設定する
	*/
	public override void setAssetsData (AssetBundle i_asset)
	{
		// Takes the UIAtlas from the icons_Jacket prefab inside the loaded bundle and gives it to
		// the jacket sprite.
		GameObject modal = i_asset.Load ("icons_Jacket") as GameObject;
		bandJacketSprite.atlas = modal.GetComponent<UIAtlas> ();
		bandJacketSprite.atlas.spriteMaterial.shader = Resources.Load ("Shader/TransparentColored") as Shader;
	}

	//入り口、「ランキング表示」を読んだ時のテキスト類表示
	private void SetRankingBase ()
	{
		//自分がプレイしたステージ名を設定
		stageNameLabel.text = myStage.name;

		//自分がプレイしたステージの楽曲情報を持ってくる
		if (BandData.bandList.ContainsKey (myStage.band_id)) {
			BandInfo myStageBand = BandData.bandList [myStage.band_id];
			bandNameLabel.text = myStageBand.name;
		}

		if (MusicData.musicList.ContainsKey (myStage.music_id)) {
			MusicInfo myStageMusic = MusicData.musicList [myStage.music_id];

			musicTitleLabel.text = myStageMusic.title;
			bandJacketSprite.spriteName = myStageMusic.jacket_name;

			// The difficulty id, derived from the track number and music id, selects what the star
			// grid shows.
			int difficultyType = MusicGradeData.GetDifficultyID (myStage.track_number, myStage.music_id);
			starGrid.SetActive (difficultyType);
		}
	}

	/// <summary>
	/// Picks the grade sprite by counting how many thresholds from MusicGradeData.GetGrade the
	/// stage's max_score meets: gradeIndex starts at 1 and rises by 1 for each threshold met.
	/// Example: thresholds {1000, 5000, 9000} with max_score 6000 meet two, so gradeIndex is 3 and
	/// the sprite is rank_03.
	/// </summary>
	private void SetMyStageGrade ()
	{
		int[] i_grade = MusicGradeData.GetGrade (myStage.track_number, myStage.music_id);

		int i = 0;
		int gradeIndex = 1;
		bool protectFlg = true;
		foreach (int line in i_grade) {
			if (line > 0 && protectFlg) {
				protectFlg = false;
			}
			if (myStage.max_score >= line) {
				gradeIndex++;
			}
			i++;
		}

		myRankSprite.spriteName = "rank_0" + gradeIndex.ToString ();
		myRankSprite.gameObject.SetActive (true);

		// SetAllRankingLabel runs later in SetRankingData and overwrites this label with myScore
		// or the placeholder.
		myScoreLabel.text = myStage.max_score.ToString ();
	}

	/// <summary>
	/// Copies the server's rank and score and the local profile (level, nickname, main-deck leader)
	/// into the player's row; index starts as the overall rank and is renumbered if the row joins
	/// the friend list.
	/// </summary>
	private void SetMyRankingInfo ()
	{
		if (myRankingInfo == null) {
			myRankingInfo = new RankingInfo ();
		}

		//user情報
		myRankingInfo.isUser = true;

		//順位，スコア
		myRankingInfo.index = myRank;
		myRankingInfo.max_score = myScore;
		myRankingInfo.rank = myRank;

		//ランキング一覧
		myRankingInfo.user_level = UserData.user_level;
		myRankingInfo.user_name = UserData.nickname;

		// Without a leader, leaderCard keeps whatever value the row already held.
		if (DeckData.MainDeck.haveLeader) {
			myRankingInfo.leaderCard = DeckData.MainDeck.getLeader;
		}
	}

	/***** ボタンを押したときの処理 *****/
	private void OnPushClose ()
	{
		//モーダル消す
		onModal_Hide ();
	}

	/*
	 * ランキングを取得するための処理
	 */

	//ランキングデータを取りに行く。
	private void GetRankingData ()
	{
		ConnectContainer container = new ConnectContainer ();
		container.url = "http://game.example/1/Event/rankingStageData";
		container.key_value.Add ("user_id", UserData.id.ToString ());
		container.key_value.Add ("event_id", myEventInfo.event_id.ToString ());
		container.key_value.Add ("event_stage_id", myStage.id.ToString ());
		container.key_value.Add ("offset", offset.ToString ());
		container.key_value.Add ("limit", limit.ToString ());

		// Success passes the parsed reply to SetRankingData; failure goes to MissedGetJson, which
		// retries.
		container.SuccessedCallBack = SetRankingData;
		container.MissedCallBack = MissedGetJson;
		getJson (container);
	}

	//ランキングデータを解析して、画面に表示していく
	private void SetRankingData (object json)
	{
		// Expected reply: friend_cnt, a user_rank object holding user_rank and user_score, and
		// ranking_data holding user_ranking and friend_ranking lists of row objects.
		Messages.DebugLog ("SetRankingData");

		Dictionary<string, object> resDict = json as Dictionary<string, object>;

		//フレンド人数取得
		int friendEntryNum = 0;
		if (resDict.ContainsKey ("friend_cnt")) {
			friendEntryNum = Utility.changeIntItem (resDict ["friend_cnt"]);
		} 

		//フレンドが居なければカウント0
		friendEmptyFlg = (friendEntryNum == 0);

		//ユーザー順位を取得する
		if (resDict.ContainsKey ("user_rank")) {
			Dictionary<string, object> data = resDict ["user_rank"] as Dictionary<string, object>;
			//順位
			if (data.ContainsKey ("user_rank")) {
				myRank = Utility.changeIntItem (data ["user_rank"]);
			}
			//得点
			if (data.ContainsKey ("user_score")) {
				myScore = Utility.changeIntItem (data ["user_score"]);
			}
		}
		//自分の情報を設定する
		SetMyRankingInfo ();

		//順位がゼロ以下（＝経験0）、スコアがゼロ以下（＝プレイ済みではない）の場合、MyRankだけをセットしておいて、フレンドランキングには入れない
		if (myRankingInfo != null && myRankingInfo.max_score > 0 && myRankingInfo.rank > 0 && friendEntryNum > 0) {
			friendRankingList.Add (myRankingInfo);
		}

		//ランキングデータの所を解析する
		if (resDict.ContainsKey ("ranking_data")) {
			Dictionary<string, object> rankData = resDict ["ranking_data"] as Dictionary<string, object>;

			//ユーザーランキングの取得、設定を行う
			if (rankData.ContainsKey ("user_ranking")) {
				Messages.DebugLog ("ranking_data[user_ranking].GetType() = " + rankData ["user_ranking"].GetType ());
				// Only a List<object> is read; a value of any other type leaves the all-players
				// list empty.
				if (rankData ["user_ranking"].GetType () == typeof(List<object>)) {
					// Rows are numbered 1, 2, 3 in server order, while the server's own rank is
					// kept in rank, so tied rows can share a rank but not an index.
					int index = 1;
					List<object> userRankList = rankData ["user_ranking"] as List<object>;
					foreach (Dictionary<string, object> userLine in userRankList) {
						RankingInfo setUser = SetRankingOne (userLine);
						setUser.index = index;
						allRankingList.Add (setUser);
						index++;
					}
				}		
			}

			//フレンドランキングの取得、設定を行う
			if (!friendEmptyFlg) {
				if (rankData.ContainsKey ("friend_ranking")
				    && rankData ["friend_ranking"].GetType () == typeof(List<object>)) {
					List<object> friendRankList = rankData ["friend_ranking"] as List<object>;
					foreach (Dictionary<string, object> friendLine in friendRankList) {
						RankingInfo setFriend = SetRankingOne (friendLine);
						friendRankingList.Add (setFriend);
					}
	
					//フレンドランキングを順位順に並べる
					friendRankingList.Sort (SortRankingList);
	
					// Example: friends with ranks 12 and 40 and the player at 25 get indexes 1, 3
					// and 2, so myFriendRank becomes 2.
					int index = 1;
					foreach (RankingInfo rank in friendRankingList) {
						rank.index = index;
						if (rank.isUser) {
							myFriendRank = rank.index;
						}
						index++;
					}
				}
			}else{
				myScoreLabel.text = emptyStr;
				myRankLabel.text = emptyStr;
			}
		}else{
			myScoreLabel.text = emptyStr;
			myRankLabel.text = emptyStr;
		}

		//渡す
		GameObject empty = new GameObject ();
		// Both lists go to a GetEventRanking component on a new GameObject, the all-players list
		// flagged true and the friend list false.
		GetEventRanking scoreController = empty.AddComponent<GetEventRanking> ();
		scoreController.SetRankingList (allRankingList, true);
		scoreController.SetRankingList (friendRankingList, false);

		//自分のプレイしたステージのスコア、
		if (myScore > 0 && myRank > 0) {
			//自分のプレイしたステージのランクを表示
			SetMyStageGrade ();
		} else {
			myScoreLabel.text = emptyStr;
			myRankSprite.gameObject.SetActive (false);
		}

		// The all-players panel shows first. The third argument is true when no rows were parsed,
		// and ChangePanel is the callback the panel uses to switch to friends.
		allRankingPanelController.SetActive (
			allRankingList, 
			ChangePanel, 
			(allRankingList.Count == 0),
			CreateTourRankButton.RankingType.SCORE
			);
		allRankingSprite.depth = activePanelDepth;
		friendRankingSprite.depth = unActivePanelDepth;

		friendRankingTitleSprite.depth = unActivePanelDepth;
		allRankingTitleSprite.depth = activePanelDepth;

		// Runs last, so the rank and score labels finish showing the overall rank and server
		// score, or the placeholder.
		SetAllRankingLabel ();
	}

	/// <summary>
	/// Sorts in ascending rank order: 5 - 12 = -7 puts rank 5 ahead of rank 12.
	/// </summary>
	private int SortRankingList (RankingInfo rank1, RankingInfo rank2)
	{
		return (rank1.rank - rank2.rank);
	}

	public void GoFriendScene ()
	{
		Messages.DebugLog ("GoFriendScene");
		//親での処理（呼び出したオブジェクトを消してフレンドシーンへ移行したりとか）
		onModal_Hide ();
		// Hides this modal first and then runs the callback given to SetActive; the no-friends
		// modal triggers this.
		callbackGoFriendScene ();
	}

	/*
	 * ランキングリスト生成
	 */

	//一人分のランキング情報を取り出して、RankingInfoにしてあげる。
	private RankingInfo SetRankingOne (Dictionary<string, object> i_rank)
	{
		RankingInfo myInfo = new RankingInfo ();

		// rank, nickname, user_level, user_id and leader_card are read without ContainsKey, so
		// every row must contain them.
		myInfo.rank = Utility.changeIntItem (i_rank ["rank"]);
		myInfo.user_name = Utility.changeStringItem (i_rank ["nickname"]);
		myInfo.user_level = Utility.changeIntItem (i_rank ["user_level"]);
		if (i_rank.ContainsKey ("total_max_score")) {
			myInfo.max_score = Utility.changeIntItem (i_rank ["total_max_score"]);
		}

		// When a row has both total_max_score and total_point, total_point wins because it is read
		// second.
		if (i_rank.ContainsKey ("total_point")) {
			myInfo.max_score = Utility.changeIntItem (i_rank ["total_point"]);
		}

		// Marks the player's own row by comparing user_id with the local id.
		if (Utility.changeLongItem (i_rank ["user_id"]) == UserData.id) {
			myInfo.isUser = true;
		}

		//リーダーカードの設定
		if (i_rank ["leader_card"].GetType () == typeof(Dictionary<string, object>)) {
			Dictionary<string, object> lc_card = i_rank ["leader_card"] as Dictionary<string, object>;
			myInfo.leaderCard = new CardInfo (lc_card);
		} else {
			myInfo.leaderCard = null;
		}
		return myInfo;
	}

	//データ取得の失敗
	private void MissedGetJson (object json)
	{
		//再トライする
		checkReTry (0, 0f);
	}

	/**
	 	//ランキング切り替え開始
	 	//RankingPanelController::SetActive()のcallback
		//引数にはGameObjcetを引き渡すように
	*/
	private void ChangePanel (GameObject unActiveObject)
	{
		//全表示ランキング
		if (ranking_state == ALL_RANKING) {
			// Switching to friends: the labels are set first, then the depths, so the friend panel
			// draws on top.
			ranking_state = FRIEND_RANKING;
			SetFriendRankingLabel ();
			friendRankingSprite.depth = activePanelDepth;
			allRankingSprite.depth = unActivePanelDepth;

			friendRankingTitleSprite.depth = activePanelDepth;
			allRankingTitleSprite.depth = unActivePanelDepth;

			//新しい画面を生成する
			if (friendEmptyFlg) {
				//友達が居ないコールバック
				GameObject prefab = InstantiateObjects ("Prefabs/1_TourItems/new/", "121_FriendEmptyModal", gameObject);
				FriendEmptyModal modal = prefab.GetComponent<FriendEmptyModal> ();
				modal.SetActive (GoFriendScene);
			}

			if (!firstSetEndFlg) {
				// The empty flag is true only when friends exist but no rows were parsed; with no
				// friends at all, the modal covers that case instead.
				friendRankingPanelController.SetActive (
					friendRankingList, 
					ChangePanel, 
					(!friendEmptyFlg && friendRankingList.Count == 0),
					CreateTourRankButton.RankingType.SCORE
					);
			} else {
				friendRankingPanelController.SetActive ();
			}
		} else {
			ranking_state = ALL_RANKING;
			SetAllRankingLabel ();
			friendRankingSprite.depth = unActivePanelDepth;
			allRankingSprite.depth = activePanelDepth;

			friendRankingTitleSprite.depth = unActivePanelDepth;
			allRankingTitleSprite.depth = activePanelDepth;

			// Reactivates the all-players panel without passing data again, since SetRankingData
			// already filled it.
			allRankingPanelController.SetActive ();
		}
		//今まで表示していた物を消す
		unActiveObject.SetActive (false);
	}

	private void SetFriendRankingLabel ()
	{
		// With no friends only the rank label is blanked; the score label keeps its current text.
		if (friendEmptyFlg) {
			myRankLabel.text = emptyStr;
		} else if (myFriendRank > 0 && myScore > 0) {
			myRankLabel.text = myFriendRank.ToString ();
			myScoreLabel.text = myScore.ToString ();
		} else {
			myRankLabel.text = emptyStr;
			myScoreLabel.text = emptyStr;
		}
	}

	private void SetAllRankingLabel ()
	{
		if (myRank > 0 && myScore > 0) {
			myRankLabel.text = myRank.ToString ();
			myScoreLabel.text = myScore.ToString ();
		} else {
			myRankLabel.text = emptyStr;
			myScoreLabel.text = emptyStr;
		}
	}
}
