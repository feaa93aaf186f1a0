/*
 * Drives a modal that shows paged score rankings for one stage under three tabs: overall, friends
 * and Facebook. setActive fills the header from quest or stage data and opens the overall tab.
 * Each tab handler clears the grid, records the tab in active_item and calls its Function method,
 * which requests one page of GET_MAX entries. The reply reaches setJsonData, which derives the
 * page count and the last index, updates the player's own rank and score, and builds one row per
 * entry plus a next-page panel while more pages remain. OnPushNextData or an upward swipe seen in
 * Update advances nowPage and calls NextDataFunction, which repeats the active tab's request at
 * the new offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class quest_Controller_RankingModal : FacebookIF_Controller {

	/// <summary>
	/// Entries requested per page; the offset sent for a page is nowPage * GET_MAX, so page 2
	/// starts at entry 20.
	/// </summary>
	private const int GET_MAX = 10;
	/// <summary>
	/// World-space Y that the last built row must reach or pass before an upward swipe loads the
	/// next page.
	/// </summary>
	private const double NEXT_PAGE_Y = -0.2;
	/// <summary>
	/// Tab codes kept in active_item; they choose which request NextDataFunction repeats and
	/// whether setRankingOne reads facebook_id.
	/// </summary>
	private const int ACTIVE_ALL_RANK = 1;
	private const int ACTIVE_FRIEND_RANK = 2;
	private const int ACTIVE_FACEBOOK_RANK = 3;
	/// <summary>
	/// Matches no tab code, so while active_item holds it NextDataFunction sends no request and
	/// setJsonData skips the empty-result message.
	/// </summary>
	private const int ACTIVE_OFFSET = 999;
	
	/// <summary>
	/// States written to the inherited btnStatus are this base plus a step number, e.g.
	/// STATE_GET_F_ID is 10 + 5 = 15; recvNG_Message puts btnStatus back to the base itself.
	/// </summary>
	private const int STATE_OFFSET = 10;
	private const int STATE_NO_SESSION = (STATE_OFFSET + 01);
	private const int STATE_GET_SESSION = (STATE_OFFSET + 02);
	private const int STATE_ON_FACEBOOK = (STATE_OFFSET + 03);
	private const int STATE_NO_F_ID = (STATE_OFFSET + 04);
	private const int STATE_GET_F_ID = (STATE_OFFSET + 05);
	private const int STATE_NO_AUTH = (STATE_OFFSET + 06);
	private const int STATE_GET_AUTH = (STATE_OFFSET + 07);
	private const int STATE_RE_AUTH = (STATE_OFFSET + 08);
	/// <summary>
	/// Used two ways: as the btnStatus set when the ranking callback reports -3, and as the cap on
	/// the overall tab's total in setJsonData.
	/// </summary>
	private const int STATE_NO_RANKING = 100;
	public string star_sprt_name_base = "story_star";
	private StageInfoBase mystage;

	public Transform t_grid;
	
	public UISprite[] difficult_stars;
	
	public GameObject GridRank;
	public GameObject UIGridRank;
	
	/// <summary>
	/// Total entry count from the last reply, capped at 100 on the overall tab; maxPage and
	/// index_max are derived from it.
	/// </summary>
	private int getcnt;
	
	private List<object> FBrankList;
	
	private GameObject RankingNextButton;
	
	/// <summary>
	/// Offset and limit of the last Facebook request; the second field holds the limit, not an end
	/// index.
	/// </summary>
	private int fb_index_min;
	private int fb_index_max;
	
	/// <summary>
	/// Absolute index of the first and last entry of the current page, set by NextDataFunction and
	/// setJsonData.
	/// </summary>
	private int index_min;
	private int index_max;
	/// <summary>
	/// Last row built by makeRankingInfomations; Update compares its position with NEXT_PAGE_Y
	/// before swipe paging.
	/// </summary>
	private GameObject index_maxObj;
	private int nowPage;                //ランキングページ位置
	private int maxPage;               //トータルページ数
	
	/// <summary>
	/// Set once the modal is opened; Update only watches for swipes while it is true.
	/// </summary>
	private bool dispEnd = false;
	/// <summary>
	/// True while a next-page panel exists under UIGridRank; a swipe loads a page only while it is
	/// set.
	/// </summary>
	private bool nextflg = false;
	private Vector2 mousepos_org;
	
	private bool postFlg = false;
	
	/// <summary>
	/// Holds a tab code or ACTIVE_OFFSET.
	/// </summary>
	private int active_item = ACTIVE_OFFSET;
	private List<RankingInfo> rankingData;
	private string userScore;
	private string userRank;
	
	/// <summary>
	/// Indexed by stage_status - 1, so status 1 gives "easy" and status 4 gives "ex".
	/// </summary>
	public static string[] difficultArr = new string[] {
		"easy",
		"normal",
		"hard",
		"ex",
	};
	
	
	public void setReturnStr(string retData)
	{
		Messages.DebugLog ("setReturnStr");
	}
	
	public void setReturnRankingStr(int retval)
	{
		Messages.DebugLog ("setReturnRankingStr");
		// A return value of -3 means there is no ranking; btnStatus is marked and a message asking
		// to post is shown.
		if (retval==-3) {
			btnStatus = STATE_NO_RANKING;
			popErrorWindow("ランキングがありません\n投稿ボタンをタップして\nこのゲームのフレンドを増やしましょう");
		}
	}
	

	public void EndRankActionReturn()
	{
     	Messages.DebugLog("EndRankActionReturn");
	}
	
	void Start () {
	}
	
	public bool CanAccessFlg = false;
	
	public UILabel Label_music_title;
	public UILabel Label_band_name;
	public UILabel Label_title_num;
	public UILabel Label_rank_num;
	public UILabel Label_score_num;
	//横並び調整用
	private bool repos_flg = false;
	private float keika_time = 0.0f;
	void Update () {
		//モーダル終了判定
		checkEnd ();
		// Once repos_flg is set, waits until more than 0.1 s has passed, then repositions the grid
		// once and clears the flag.
		if(repos_flg)
		{
			keika_time += Time.deltaTime;
			if(keika_time > 0.1f)
			{
				keika_time = 0.0f;
				UIGridRank.GetComponent<UIGrid>().Reposition();
				repos_flg = false;
			}
		}
		
		if (dispEnd)
		{
			if (Input.GetMouseButtonDown(0))
			{
				mousepos_org = Input.mousePosition;
				
				Debug.Log (Input.mousePosition.y);
			}
		
			if (Input.GetMouseButtonUp(0))
			{
				{
					// A release more than 10 pixels above the press counts as an upward swipe,
					// e.g. press at 200 and release at 215 passes, release at 208 does not.
					if (Input.mousePosition.y > mousepos_org.y+10 && nextflg)
					{
						if (index_maxObj.transform.position.y >= NEXT_PAGE_Y)
						{
							nowPage +=1;
							Debug.Log ("nowPage:"+ nowPage);
							NextDataFunction();
						}
					}
				}
				// Resets the reference point so a later release without a new press is measured
				// from here.
				mousepos_org = Input.mousePosition;
			}
		}
	}
	
	public void setActive(QuestInfo i_quest, int i_stage_id, int i_band_id)
	{
		setActive(i_quest, i_stage_id, i_band_id, false);
	}

	public void setActive(QuestInfo i_quest, int i_stage_id, int i_band_id, bool result_flg)
	{
		// Opens the modal for one stage of a quest; result_flg moves it to z = 1400, then paging
		// is reset and the first overall page is requested.
		onModal_Appear();
		if (result_flg) {
			this.gameObject.transform.localPosition = new Vector3 (0.0f, 0.0f, 1400.0f);
		}

		dispEnd = true;
		active_item = ACTIVE_OFFSET;
		// Must be set before onPushTop100, since every request sends mystage.id.
		mystage = i_quest.stageList[i_stage_id];
        
		setHeader(i_quest, i_stage_id, i_band_id);
		index_min = 0;
		nowPage = 0;
		onPushTop100();
	}
	
	private void setHeader(QuestInfo i_quest, int i_stage_id, int i_band_id)
	{
		Label_band_name.text = BandData.bandList[i_band_id].name;
		Label_title_num.text = MusicData.musicList[i_quest.music_id].title;
		Label_title_num.text = i_quest.title_num + i_quest.title_name;
		this.transform.FindChild ("Header").transform.FindChild ("Sprite (jacket)").GetComponent<UISprite>().spriteName = MusicData.musicList[i_quest.music_id].jacket_name;
		Label_music_title.text = MusicData.musicList[i_quest.music_id].title;
		int temp = 99;
		// stage_status must lie in 1..4 for this index into difficultArr to be valid.
		temp = i_quest.stageList[i_stage_id].stage_status - 1;
		this.transform.FindChild ("Header").transform.FindChild ("Sprite (difficult)").GetComponent<UISprite>().spriteName = difficultArr[temp];
		// Stars below stage_difficult are lit: with difficulty 3 and five stars, indices 0-2 get
		// _on and 3-4 get _blank.
		for (int k=0;k<difficult_stars.Length;k++)
		{
			if (k<i_quest.stageList[i_stage_id].stage_difficult)
			{
				difficult_stars[k].spriteName = star_sprt_name_base+"_on";
			}else
			{
				difficult_stars[k].spriteName = star_sprt_name_base+"_blank";
			}
		}
		
	}

	
		
	public void setActive(StageInfoBase i_stage, int i_band_id)
	{
		this.setActive(i_stage, i_band_id, false);
	}

	public void setActive(StageInfoBase i_stage, int i_band_id, bool result_flg)
	{

		// Same flow as the quest overload, taking header data straight from a StageInfoBase.
		if (result_flg) {
			this.gameObject.transform.localPosition = new Vector3 (0.0f, 0.0f, 1400.0f);
		}

		onModal_Appear();
		dispEnd = true;
		active_item = ACTIVE_OFFSET;
		mystage = i_stage;
		
		index_min = 0;
		nowPage = 0;
		setHeader (mystage, i_band_id);
		onPushTop100();
	}
	
	private void setHeader(StageInfoBase i_stage,  int i_band_id)
	{
		Label_band_name.text = BandData.bandList[i_band_id].name;
		Label_music_title.text = MusicData.musicList[i_stage.music_id].title;
		Label_title_num.text = i_stage.name;
		this.transform.FindChild ("Header").transform.FindChild ("Sprite (jacket)").GetComponent<UISprite>().spriteName = MusicData.musicList[i_stage.music_id].jacket_name;
		int temp = 99;
		temp = i_stage.stage_status - 1;
		this.transform.FindChild ("Header").transform.FindChild ("Sprite (difficult)").GetComponent<UISprite>().spriteName = difficultArr[temp];
		for (int k=0;k<difficult_stars.Length;k++)
		{
			if (k<i_stage.stage_difficult)
			{
				difficult_stars[k].spriteName = star_sprt_name_base+"_on";
			}else
			{
				difficult_stars[k].spriteName = star_sprt_name_base+"_blank";
			}
		}
	}
	
	private void resetAllChildren()
	{
		// Empties t_grid and restores the panel's positions and clip region so a new tab starts
		// from its top.
		DestroyAllChildren(t_grid);
		GridRank.transform.localPosition = new Vector3(0, -40, 0);
		GridRank.GetComponent<UIPanel>().clipRange = new Vector4(0, -110.4898f, 320, 260);
		UIGridRank.transform.localPosition = new Vector3(0, -10, 0);
		UIGridRank.GetComponent<UIGrid>().sorted = true;
	}
	
	public void onPushTop100()
	{
		// Resets paging and any next-page state, then requests entries 0-9 of the overall ranking.
		index_min = 0;
		nowPage = 0;
		nextflg = false;
		resetAllChildren();
		active_item = ACTIVE_ALL_RANK;
		FunctionTop100(0,GET_MAX);
	}
	
	public void FunctionTop100(int offpos, int getlimit)
	{
		// Highlights the Top100 tab and posts stage, user, offset and limit through getJson;
		// replies are handled by the setJsonData and missedGetJson overrides.
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Friend").gameObject, "tab_blank" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Top100").gameObject, "tab_top100" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Facebook").gameObject, "tab_blank" );
		
		ConnectContainer post = new ConnectContainer();
		post.url = "http://api.rhythm-game.example/1/quest/getStageRanking";
		post.key_value.Add("stage_id", mystage.id.ToString());
        post.key_value.Add("user_id", UserData.id.ToString());
        post.key_value.Add("offset", offpos.ToString ());
        post.key_value.Add("limit", getlimit.ToString ());
		//通信開始
		this.getJson(post);
	}

	public void onPushFriend()
	{
		Debug.Log ("change");
		index_min = 0;
		nowPage = 0;
		resetAllChildren();
		nextflg = false;
		active_item = ACTIVE_FRIEND_RANK;
		FunctionFriend(0,GET_MAX);
	}
	
	public void FunctionFriend(int offpos, int getlimit)
	{
        // Same request shape as FunctionTop100 against the friend ranking, with the friends tab
        // highlighted.
        this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Friend").gameObject, "tab_friends" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Top100").gameObject, "tab_blank" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Facebook").gameObject, "tab_blank" );
		
        ConnectContainer post = new ConnectContainer();
        post.url = "http://api.rhythm-game.example/1/quest/getFriendRanking";
        post.key_value.Add("user_id", UserData.id.ToString());
        post.key_value.Add("stage_id", mystage.id.ToString());
		
		post.key_value.Add("offset", offpos.ToString ());
        post.key_value.Add("limit", getlimit.ToString ());
        this.getJson(post);
	}

	
	public void onPushFacebook()
	{
		Debug.Log ("ACTIVE_FACEBOOK_RANK");
		index_min = 0;
		nowPage = 0;
		resetAllChildren();
		nextflg = false;
		Debug.Log ("Log1");
		// Puts the login and post panels into the emptied grid before the Facebook request starts.
		InstantiateObjects ("Prefabs/1_QuestItems/", "FaceBookLogIn", t_grid.gameObject);
		InstantiateObjects ("Prefabs/1_QuestItems/", "FaceBookPost", t_grid.gameObject);
		Debug.Log ("Log4");
		active_item = ACTIVE_FACEBOOK_RANK;
		callFaceBookRanking();
		
	}

	private void callFaceBookRanking()
	{
		Messages.DebugLog("callFaceBookRanking");
		// When already logged in, the login panel is hidden before the first page is requested.
		if(Utility.checkFacebookLogin())
		{
			GameObject FBButton = t_grid.FindChild("FaceBookLogIn").gameObject;
			if(FBButton != null)
			{
				FBButton.SetActive(false);
			}
		}

		repos_flg = true;
		keika_time = 0.0f;
		
		FunctionFacebook(0, GET_MAX);
	}

	public void FunctionFacebook(int offpos, int getlimit)
	{
		FunctionFacebook (offpos, getlimit, false);	
	}
	/// <summary>
	/// forced skips the login check. When logged in or forced, btnStatus becomes STATE_GET_F_ID and
	/// the 00_DatFriend object's scene_Controller_FriendDat is asked for the page, with this object
	/// passed in for the reply; otherwise the login panel is shown.
	/// </summary>
	public void FunctionFacebook(int offpos, int getlimit, bool forced)
	{
		fb_index_min = offpos;
		fb_index_max = getlimit;
		
		this.postFlg = false;
		
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Friend").gameObject, "tab_blank" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Top100").gameObject, "tab_blank" );
		this.changeButtonImage ( this.gameObject.transform.FindChild("RankItems/buttons/Button_Facebook").gameObject, "tab_facebook" );
		
		Messages.DebugLog ("OnPushFaceBook");
        Messages.DebugLog(this.btnStatus.ToString());
		
		if (Utility.checkFacebookLogin() || forced) 
		{
			this.btnStatus = STATE_GET_F_ID;
			
			//フェイスブックログイン時のみ
			GameObject FBButton = GameObject.Find("FaceBookLogIn");
			if(FBButton != null)
			{
				FBButton.SetActive(false);
			}
			
			repos_flg = true;
			keika_time = 0.0f;
			
			GameObject.Find("00_DatFriend").GetComponent<scene_Controller_FriendDat>().getFriend_SearchFaceBookRank(this.gameObject, mystage.id, fb_index_min, fb_index_max);
			
		}else
		{
			GameObject.Find("FaceBookLogIn").gameObject.SetActive(true);
		}
	}

	public override void recvOK_Message()
	{
	}

	public override void recvNG_Message()
	{
		Messages.DebugLog ("recvNG_Message");
        // On a failed request, retry info is cleared and btnStatus returns to the base state.
        this.resetRetryInfo();
		this.btnStatus = STATE_OFFSET;
	}
	
	public void OnPushNextData()
	{
		nowPage +=1;
		NextDataFunction();
	}
	/// <summary>
	/// Derives the page's index range from getcnt of the last reply, e.g. with 25 entries and 3
	/// pages, page 2 gives index_min 20 and index_max 20 + 5 - 1 = 24, while page 1 gives 19.
	/// </summary>
	public void NextDataFunction()
	{
		Debug.Log ("OnPushNextData");
        index_min = nowPage*GET_MAX;
    	Debug.Log ("SetSearchItem");
    	int a=getcnt;
    	if(nowPage == maxPage-1)
    	{
    	    if(a%GET_MAX>0)
    	    {
    	        index_max = GET_MAX*nowPage+a%GET_MAX-1;
        	    Debug.Log ("indexMax" + index_max);
        	}else
        	{
    	        index_max = GET_MAX*nowPage+GET_MAX-1;
        	    Debug.Log ("indexMax" + index_max);
        	}
    	}else
    	{
            index_max = GET_MAX*nowPage+GET_MAX-1;
    	    Debug.Log ("indexMax" + index_max);
    	}
        // Repeats the active tab's request at the new offset; nothing is sent while no tab code is
        // set.
        if (active_item==ACTIVE_ALL_RANK)
		{
			FunctionTop100(index_min,GET_MAX);
		} else if (active_item==ACTIVE_FRIEND_RANK)
		{
			FunctionFriend(index_min,GET_MAX);
		}else if (active_item==ACTIVE_FACEBOOK_RANK)
		{
			FunctionFacebook(index_min,GET_MAX);
		}
	}
	
	public void onPushClose()
	{
		onModal_Hide();
		endFlg = true;
	}
	
    public override void setJsonData(object i_json)
    {
    	// The reply must hold total, ranking and user keys; each is read by direct lookup.
    	getcnt = Utility.changeIntItem((i_json as Dictionary < string,object>)["total"]);
		if (active_item == ACTIVE_ALL_RANK) {
			// The overall tab shows at most 100 entries, e.g. a total of 350 becomes 100, which is
			// 10 pages.
			if( getcnt > STATE_NO_RANKING){
				getcnt = STATE_NO_RANKING;
			}
		}
		//取得数が見つからない
		if (getcnt == 0) {
			// An empty result on any tab shows a message and returns before rows or header change.
			if(active_item == ACTIVE_ALL_RANK || active_item == ACTIVE_FRIEND_RANK || active_item == ACTIVE_FACEBOOK_RANK)
			{
				popErrorWindow("該当ステージのランキングは0件です");
				return;
			}
		}
		//ページ数取得
    	maxPage = getcnt/GET_MAX;
    	// Ceiling division: 25 entries give 2 + 1 = 3 pages, 30 give exactly 3.
    	if(getcnt%GET_MAX>0)
    	{
    	    maxPage+=1;
    	}
    	Debug.Log ("SetSearchItem");
    	int a=getcnt;
    	// Same last-index rule as NextDataFunction, recomputed here with the fresh total.
    	if(nowPage == maxPage-1)
    	{
    	    if(a%GET_MAX>0)
    	    {
    	        index_max = GET_MAX*nowPage+a%GET_MAX-1;
        	    Debug.Log ("indexMax" + index_max);
        	}else
        	{
    	        index_max = GET_MAX*nowPage+GET_MAX-1;
        	    Debug.Log ("indexMax" + index_max);
        	}
    	}else
    	{
            index_max = GET_MAX*nowPage+GET_MAX-1;
    	    Debug.Log ("indexMax" + index_max);
    	}
    	
    	Messages.DebugLog("maxPage="+maxPage);
    	
    	//ランキング
    	Messages.DebugLog("setJsonData");
    	this.makeRankingInfomations((i_json as Dictionary < string,object>)["ranking"] as List<object> );
		Messages.DebugLog("makeRankingInfomations end");
        userScore = Utility.changeStringItem((((i_json as Dictionary < string,object>)["user"] as Dictionary < string,object>)["max_score"]));
    	userRank = Utility.changeStringItem((((i_json as Dictionary < string,object>)["user"] as Dictionary < string,object>)["rank"]));
        // A rank of "0" means the player is unranked; the header then shows placeholders instead
        // of rank and score.
        if(userRank != "0")
		{
			this.transform.FindChild ("Header").transform.FindChild ("lbl_rank").GetComponent<UILabel>().text = userRank + "   位" ;
			this.transform.FindChild ("Header").transform.FindChild ("lbl_score").GetComponent<UILabel>().text = userScore;
		}else
		{
			this.transform.FindChild ("Header").transform.FindChild ("lbl_rank").GetComponent<UILabel>().text = "ランク外";
			this.transform.FindChild ("Header").transform.FindChild ("lbl_score").GetComponent<UILabel>().text = "ー";
		}

		Messages.DebugLog("rank disp");

		// Rows were just added, so the delayed grid reposition in Update is scheduled.
		repos_flg = true;
		keika_time = 0.0f;
		Messages.DebugLog("indexMax:"+index_max);
		//FaceBook
		Messages.DebugLog("FaceBook pct bef");
		Messages.DebugLog("active_item="+active_item);
		if (active_item==ACTIVE_FACEBOOK_RANK)
		{
			Messages.DebugLog ("FaceBook画像の取得");
			Messages.DebugLog("FaceBook pct bef");
		}
	}
	

    public override void missedGetJson(object i_json)
    {
        // A result of -3 gets its own message; any other result, or a reply without result, goes
        // to the base handler.
        if ((i_json as Dictionary<string, object>).ContainsKey("result"))
        {
	         if (Utility.changeIntItem((i_json as Dictionary<string, object>)["result"])==-3)
			 {
			 	popErrorWindow(" フレンドが0人です");
			 }else{
                base.missedGetJson(i_json);
             }
        }else
        {
            base.missedGetJson(i_json);
        }
    }


	//api実行後にランキング情報を作成
	private void makeRankingInfomations(List<object> i_ranking)
	{
		//既存の次ページボタンを削除する
		try{
			// If no next-page panel exists, the lookup throws and the empty catch ignores it,
			// leaving nextflg unchanged.
			Destroy(UIGridRank.transform.FindChild("RankingNextButton").gameObject);
			nextflg = false;
		}catch{
		}
		
		//ランキング情報の保存
		List<RankingInfo> ri = new List<RankingInfo>();
		int loopCount = 0;
		// Each element is cast to a string-keyed dictionary and turned into a RankingInfo before
		// any row is built.
		foreach (Dictionary<string,object> i_rank in i_ranking) {
			loopCount ++;
			ri.Add ( setRankingOne( loopCount, i_rank ) );
		}
		
		//ひとつずつランキングパネルを生成する
		bool isOther = false;
		// Rows alternate colour through isOther, and index_maxObj ends on the last row built.
		foreach (RankingInfo i_rank in ri) {
			Messages.DebugLog("rank_set="+i_rank.rank);
			GameObject item = InstantiateObjects("Prefabs/1_QuestItems/", "RankingItem", t_grid.gameObject);
			item.GetComponent<quest_MakeRankingItem>().setActive(i_rank,active_item);
			item.GetComponent<quest_MakeRankingItem>().setItemColor(isOther);
			isOther = !isOther;
			index_maxObj= item;
		}
		// 次の10件を取得するパネルを生成する
		Debug.Log("now="+nowPage);
		Debug.Log("max="+maxPage);
	    // A next-page panel is kept only before the last page, e.g. on pages 0 and 1 of 3; nextflg
	    // stops a second one being created.
	    if(nowPage < maxPage-1)
	    {
	    	if(!nextflg)
	    	{
	        	RankingNextButton = (GameObject)Instantiate(Resources.Load("Prefabs/1_QuestItems/RankNextPagePanel", typeof(GameObject))as GameObject);
	        	RankingNextButton.name = "RankingNextButton";
	        	RankingNextButton.transform.parent = UIGridRank.transform;
	        	RankingNextButton.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
	        	RankingNextButton.transform.localPosition = new Vector3(1,1,0);
	        	nextflg = true;
	        }
	        RankingNextButton.SetActive(true);
		}else if(nextflg)
	    {
	    	// On the last page an existing panel is found by name and destroyed.
	    	GameObject.Destroy(GameObject.Find("RankingNextButton").gameObject);
	    }
		Messages.DebugLog("end Function");
	}
	
	//ランキング情報の作成
	private  RankingInfo setRankingOne(int i_num, Dictionary<string,object>  i_rank)
	{
		RankingInfo rankingOne = new RankingInfo();
		rankingOne.rank = Utility.changeIntItem( i_rank["rank"] );
		rankingOne.max_score = Utility.changeIntItem ( i_rank["max_score"] );
		rankingOne.user_name = Utility.changeStringItem ( i_rank["nickname"] );
		rankingOne.img_name = Utility.changeStringItem ( i_rank["img_name"] );
		// Marks the player's own row by comparing the entry's user_id with UserData.id.
		if(Utility.changeLongItem(i_rank["user_id"]) == UserData.id)
		{
			rankingOne.isUser = true;
		}
		
		rankingOne.facebook_id = string.Empty;
		// facebook_id is read only on the Facebook tab and stays empty on the others.
		if (active_item == ACTIVE_FACEBOOK_RANK)
		{
			rankingOne.facebook_id = Utility.changeStringItem(i_rank["facebook_id"]);
		}
		return rankingOne;
	}
}
