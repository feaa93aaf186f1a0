/*
 * Popup that shows the score ranking for one tour stage, with an all-players panel and a friends
 * panel that the player flips between. SetActive fills the stage and music labels, loads the
 * jacket atlas and starts a chain of requests. The overall ranking callback stores rank, score and
 * list and sets the grade sprite, then requests the friend ranking, whose callback builds the
 * all-players panel. The friends panel is built on the first switch to it, and later switches only
 * reactivate the panels. The front panel is chosen by giving its sprites depth 26 and the other
 * panel's sprites 25.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

///
/// 攻略Rankingページ
/// popupウィンドウ
///
public class TourRanking : common_Controller
{
    private const int ALL_RANKING = 1;
    private const int FRIEND_RANKING = 2;

    private TourStageInfo myTourStage;
    /// <summary>
    /// Tracks which panel is in front; ChangePanel flips it.
    /// </summary>
    private int ranking_state = ALL_RANKING;
    private RankingInfo myRankingInfo = new RankingInfo();
    private int offset;
    private int limit = 100;
    private string emptyStr = "-----";

    public GetEventRanking getTourRanking;       //ランキング情報取得
    public GetEventRanking getFriendRanking;     //フレンドランキング情報取得
    public UISprite friendRankingSprite;
    public UISprite allRankingSprite;
    public UISprite friendRankingTitleSprite;
    public UISprite allRankingTitleSprite;
    public RankingPanelController allRankingPanelController;
    public RankingPanelController friendRankingPanelController;
    /// <summary>
    /// Whether the friends panel has been built; ChangePanel builds it on the first switch and only
    /// reactivates it afterwards.
    /// </summary>
    private bool firstSetEndFlg = false;
    /// <summary>
    /// Set by the friend ranking callback; when true, the rank label shows emptyStr and switching
    /// to friends opens the empty-friends modal.
    /// </summary>
    private bool friendEmptyFlg = false;

    private List<RankingInfo> allRankingList = new List<RankingInfo>();
    private List<RankingInfo> friendRankingList = new List<RankingInfo>();

    public UILabel stageNameLabel;
    public UILabel myScoreLabel;
    private int myScore;
    public UILabel myRankLabel;
    private int myRank;
    private int myFriendRank;
    public UISprite myRankSprite;

    /// <summary>
    /// The higher depth draws on top; CreateRankingItem and ChangePanel swap these values between
    /// the two panels' sprites.
    /// </summary>
    private int activePanelDepth = 26;
    private int unActivePanelDepth = 25;

    //楽曲周りの表示物
    public UISprite bandJacketSprite;
    public UILabel musicTitleLabel;
    public DisplayStarGrid starGrid;
    public UILabel bandNameLabel;

    private Action callbackGoFriendScene;

    void Update()
    {
        // checkEnd runs every frame through the base controller.
        this.checkEnd();
    }

    public void SetActive(TourStageInfo myTourStage, Action callbackGoFriendScene)
    {
        this.myTourStage = myTourStage;
        this.callbackGoFriendScene = callbackGoFriendScene;

        base.onModal_Appear();
        SetRankingBase();
        getAssetsData("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);

        GetTourRanking();
    }

    /// <summary>
    /// Takes the jacket atlas from the loaded bundle and gives its material the transparent shader
    /// from Resources.
    /// </summary>
    public override void setAssetsData(AssetBundle i_asset){
        GameObject atlObj = i_asset.Load("icons_Jacket") as GameObject;
        bandJacketSprite.atlas = atlObj.GetComponent<UIAtlas>();
        bandJacketSprite.atlas.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;
    }

    private void GetTourRanking()
    {
        // Falls back to a fetcher on a new GameObject when none is assigned.
        if (getTourRanking == null)
        {
            GameObject obj = new GameObject();
            getTourRanking = obj.AddComponent<GetEventRanking>();
        }
        getTourRanking.GetTourRanking(myTourStage.id, this.GetEndTourRanking);
    }

    private void GetEndTourRanking(int myRank, int myScore, List<RankingInfo> allRanking)
    {
        Messages.DebugLog("GetEndTourRanking");
        this.myRank = myRank;
        this.myScore = myScore;
        this.allRankingList = allRanking;
        Messages.DebugLog("this.allRankingList.Count = " + allRankingList.Count);

        // The grade is set here because myScore has just been stored.
        SetMyStageGrade();
        if (getFriendRanking == null)
        {
            GameObject obj = new GameObject();
            getFriendRanking = obj.AddComponent<GetEventRanking>();
        }
        // The friend ranking is requested only after the overall ranking arrives, so both lists
        // are ready when CreateRankingItem runs.
        getFriendRanking.GetTourFriendRanking(myTourStage.id, this.GetEndFriendRanking);
    }

    private void GetEndFriendRanking(int myFriendRank, bool friendEmptyFlg, List<RankingInfo> friendRanking)
    {
        Messages.DebugLog("friendRankingList.Count = " + friendRankingList.Count);
        Messages.DebugLog("GetEndFriendRanking");
        this.myFriendRank = myFriendRank;
        this.friendEmptyFlg = friendEmptyFlg;
        this.friendRankingList = friendRanking;
        Messages.DebugLog("-----CHECK USER RANKING DATA-----");
        Messages.DebugLog("this.myRank = " + myRank);
        Messages.DebugLog("this.myFriendRank = " + this.myFriendRank);
        Messages.DebugLog("this.myScore = " + myScore);
        Messages.DebugLog("this.allRankingList.Count = " + this.allRankingList.Count);
        Messages.DebugLog("this.friendRankingList.Count = " + this.friendRankingList.Count);
        Messages.DebugLog("-----CHECK END USER RANKING DATA-----");

        CreateRankingItem();
    }

    private void CreateRankingItem()
    {
        // Only the all-players panel is built at this point; its empty flag is set when no entries
        // came back.
        allRankingPanelController.SetActive(
                                             this.allRankingList
                                            , this.ChangePanel
                                            , this.allRankingList.Count == 0
                                            , CreateTourRankButton.RankingType.SCORE
                                            );
        allRankingSprite.depth = activePanelDepth;
        friendRankingSprite.depth = unActivePanelDepth;
        friendRankingTitleSprite.depth = unActivePanelDepth;
        allRankingTitleSprite.depth = activePanelDepth;
        SetAllRankingLabel();
    }

    void SetRankingBase(){
        stageNameLabel.text = this.myTourStage.name;
        // The music, jacket, star and band labels stay unchanged when the music id is unknown,
        // although the stage name is still set.
        if (MusicData.musicList.ContainsKey(myTourStage.music_id))
        {
            MusicInfo myMusic = MusicData.musicList[myTourStage.music_id];
            musicTitleLabel.text = myMusic.title;

            bandJacketSprite.spriteName = myMusic.jacket_name;
            int diffID = MusicGradeData.GetDifficultyID(myTourStage.track_number, myTourStage.music_id);
            starGrid.SetActive(diffID);

            int bandID = MusicData.getBandID(myTourStage.music_id);
            string bandName = BandData.bandList[bandID].name;
            this.bandNameLabel.text = bandName;
        }
    }

    void SetMyStageGrade()
    {
        // The grade starts at 1 and rises by one for each threshold the score reaches. Example:
        // thresholds 100, 200, 300 and score 250 give grade 3 and the sprite "rank_03". Nothing is
        // shown for a score of 0 or less.
        int[] gradeArray = MusicGradeData.GetGrade(myTourStage.track_number, myTourStage.music_id);

        int i = 0;
        int myGrede = 1;
        bool gradeExistFlg = true;
        for (; i < gradeArray.Length; i++)
        {
            if (gradeArray[i] > 0 && gradeExistFlg)
            {
                gradeExistFlg = false;
            }
            if (myScore >= gradeArray[i]) {
                myGrede++;
            }
        }
        if (myScore > 0)
        {
            myRankSprite.gameObject.SetActive(true);
            myRankSprite.spriteName = "rank_0" + myGrede.ToString();
            myScoreLabel.text = myScore.ToString();
        }

    }

    private void OnPushClose()
    {
        this.onModal_Hide();
    }

    public void GoFriendScene()
    {
        this.onModal_Hide();
        // Hides the popup before invoking the callback given to SetActive.
        callbackGoFriendScene();
    }

    private void ChangePanel(GameObject unActiveObject)
    {
        if (this.ranking_state == ALL_RANKING)
        {
            this.ranking_state = FRIEND_RANKING;
            SetFriendRankingLabel();
            friendRankingSprite.depth = activePanelDepth;
            allRankingSprite.depth = unActivePanelDepth;
            friendRankingTitleSprite.depth = activePanelDepth;
            allRankingTitleSprite.depth = unActivePanelDepth;
            if (friendEmptyFlg)
            {
                GameObject emptyModalObj = this.InstantiateObjects("Prefabs/1_TourItems/new/", "121_FriendEmptyModal", this.gameObject);
                FriendEmptyModal emptyModalObjScr = emptyModalObj.GetComponent<FriendEmptyModal>();
                // The modal's button hides this popup and goes to the friend scene.
                emptyModalObjScr.SetActive(this.GoFriendScene);
            }

            if (this.firstSetEndFlg == false)
            {
                this.firstSetEndFlg = true;
                // The empty flag is set only when the list is empty and friendEmptyFlg is false,
                // because the empty-friends modal already covers the no-friends case.
                this.friendRankingPanelController.SetActive(
                                                             this.friendRankingList
                                                           , this.ChangePanel
                                                           , this.friendRankingList.Count == 0 && this.friendEmptyFlg == false
                                                           , CreateTourRankButton.RankingType.SCORE
                                                           );
            }
            else
            {
                // Later switches only reactivate the panel that is already built.
                this.friendRankingPanelController.SetActive();
            }
        }
        else
        {
            this.ranking_state = ALL_RANKING;
            SetAllRankingLabel();
            friendRankingSprite.depth = unActivePanelDepth;
            allRankingSprite.depth = activePanelDepth;
            friendRankingTitleSprite.depth = unActivePanelDepth;
            allRankingTitleSprite.depth = activePanelDepth;
            this.allRankingPanelController.SetActive();
        }
        // The panel that asked for the switch is hidden last.
        unActiveObject.SetActive(false);
    }

    private void SetFriendRankingLabel()
    {
        // When the player has no friends, only the rank label is cleared and the score label keeps
        // its last text.
        if (friendEmptyFlg)
        {
            myRankLabel.text = emptyStr;
        }
        else if (myFriendRank > 0 && myScore > 0)
        {
            myRankLabel.text = myFriendRank.ToString();
            myScoreLabel.text = myScore.ToString();
        }
        else
        {
            myRankLabel.text = emptyStr;
            myScoreLabel.text = emptyStr;
        }
    }

    private void SetAllRankingLabel()
    {
        // A rank or score of 0 or less shows emptyStr in both labels.
        if (myRank > 0 && myScore > 0){
            myRankLabel.text = myRank.ToString();
            myScoreLabel.text = myScore.ToString();
        }
        else
        {
            myRankLabel.text = emptyStr;
            myScoreLabel.text = emptyStr;
        }
    }
}
