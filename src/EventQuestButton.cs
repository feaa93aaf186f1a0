/*
 * Fills one event stage button from a ReleaseEventStageInfo and handles its taps. SetActive stores
 * the receiver, event and stage, then sets titles, goals, stamina cost, score, soul reward,
 * badges, jacket, band name and difficulty stars. A quest tap checks that the stage is shown and
 * the event open. It then checks hearts or soundoll against the cost before passing the stage to
 * the IEventQuestButton receiver, and otherwise tells the receiver the stage ended. A ranking tap
 * opens a ranking modal typed by event kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventQuestButton : common_Controller
{
    private IEventQuestButton eventReceiver;
    private int myIndex;

    private EventTypeInfo.EVENT_TYPE event_type;

    private ReleaseEventStageInfo myStage;

    private EventAreaInfo myEventAreaInfo;
    public GameObject clearIcon;
    public GameObject master_combo_Badge;
    public GameObject full_combo_Badge;

    // 初回報酬獲得バッジ
    public GameObject objFirstChallenge;

    // クリアフラグ
    public GameObject objClear;

    public GameObject otoGameModeBadges;


    // 星表示
    public DisplayStarGrid starGrid;

    // ジャケット
    public UISprite jacketImage;

    // 属性アイコン
    public UISprite pointStageClearAttrIcon;
    // 楽曲名
    public UILabel pointStageNameLabel;
    // 消費体力テキスト
    public UILabel useHeartLabel;
    // 消費サウンドルテキスト
    public UILabel useSoundollLabel;
    // 楽曲タイトル
    public UILabel musicTitleLabel;

    //クリア報酬のソウル属性名
    public UILabel pointStageSoulNameLabel;
    //クリア報酬のソウルの基礎値
    public UILabel pointStageSoulValueLabel;

    public UILabel targetLabel;
    public UILabel challengeLabel;

    public UILabel myScoreLabel;

    private EventInfo myEventInfo;


    // イベントオブジェクト
	public GameObject pointStageObject;
	public GameObject consumeStaminaObject;
    public GameObject consumeSoundollObject;

    public UISprite buttonSprite;

    public List<string> debugData;


    public void SetActive(IEventQuestButton in_eventReceiver, EventInfo myEventInfo, int myIndex, UIAtlas atlas, EventTypeInfo.EVENT_TYPE event_type, ReleaseEventStageInfo myStage, EventAreaInfo eventAreaInfo)
    {
        eventReceiver = in_eventReceiver;
        this.myEventInfo = myEventInfo;
        this.myIndex = myIndex;

        this.event_type = event_type;
        this.myStage = myStage;
        this.myEventAreaInfo = eventAreaInfo;

        // Rebuilt on each call; holds the event dates and the area and stage ids as text.
        debugData = new List<string>();
        debugData.Add( "start_date:" + myEventInfo.start_date );
        debugData.Add( "close_date:" + myEventInfo.close_date );
        debugData.Add( "area_id:" + myStage.area_id );
        debugData.Add( "stage_id:" + myStage.id );


        gameObject.name += Utility.SetGridSortNo(this.myIndex, 2, this.gameObject); 
        if (myEventAreaInfo == null)
        {
            // Stands in as an area with id argument 0 when none is passed.
            myEventAreaInfo = new EventAreaInfo( 0 );
        }

        // 楽曲タイトル
        if( MusicData.musicList.ContainsKey( this.myStage.music_id ) ) {
            musicTitleLabel.text = MusicData.musicList[ this.myStage.music_id ].title;
        } else {
            musicTitleLabel.text = this.myStage.music_title;
        }


        // 対象
        if( targetLabel != null ) {

            targetLabel.text = Messages.GetChallengeText( myStage.clearType, myStage.clearPoint );
        }

        // ポイント
        if (challengeLabel != null) {

            challengeLabel.text = Messages.GetChallengeText( myStage.challengeType, myStage.challengePoint );
        }

        //	体力を使う場合は体力を表示する
        if( this.myStage.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART )
        {
            // Heart stages show the plain cost, e.g. "-30". Soundoll stages use N0 grouping, so
            // 1500 shows "-1,500" under a comma-grouping culture. Any other stamina type leaves
            // both objects as they were.
            consumeStaminaObject.SetActive(true);
            consumeSoundollObject.SetActive(false);
            useHeartLabel.text = "-" + this.myStage.use_stamina.ToString();
        }
        else if( this.myStage.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL )
        {
            consumeStaminaObject.SetActive(false);
			consumeSoundollObject.SetActive(true);
			useSoundollLabel.text = "-" + this.myStage.use_stamina.ToString("N0");
		}

        // スコアアタック用
        if (myScoreLabel != null && this.myStage.event_type == EventTypeInfo.EVENT_TYPE.EventHighScore)
        {
            // Only high-score events show the stage's best score.
            myScoreLabel.text = Messages.GetDisplayNumCount(myStage.max_score );
        }

        // ソウル報酬
        SetClearBaseSoul();

        // マスターコンボアイコン
        if ( master_combo_Badge != null ){
            // The badge is always shown. When the flag is false, its first child's UISprite is
            // greyed with COLOR_GRAY_TYPE_80 rather than hidden, so that child has to carry a
            // UISprite.
            master_combo_Badge.SetActive( true );

            if ( ! myStage.mastercombo_flg ) {
                master_combo_Badge.transform.GetChild( 0 ).gameObject.GetComponent<UISprite>().color = gameConfig.COLOR_GRAY_TYPE_80;
            } else {
                master_combo_Badge.transform.GetChild( 0 ).gameObject.GetComponent<UISprite>().color = Color.white;
            }
        }


        // フルコンボアイコン
        if ( full_combo_Badge != null ){
            // Same grey-or-white rule as the master combo badge, keyed on fullcombo_flg.
            full_combo_Badge.SetActive( true );

            if ( !myStage.fullcombo_flg ) {
                full_combo_Badge.transform.GetChild( 0 ).gameObject.GetComponent<UISprite>().color = gameConfig.COLOR_GRAY_TYPE_80;
            } else {
                full_combo_Badge.transform.GetChild( 0 ).gameObject.GetComponent<UISprite>().color = Color.white;
            }

        }

        // 初回報酬獲得バッジ
        if ( objFirstChallenge != null) {

            objFirstChallenge.SetActive( myStage.firstChallengeClear_flag );
        }

        // クリアバッジ
        if (objClear != null) {

            objClear.SetActive( myStage.isCleard );
        }

        // SPのイベントステージのジャケット上にバッジを表示
        if ( otoGameModeBadges != null ) {
            otoGameModeBadges.GetComponent<OtoGameEventModeDisp>().SetBadgeActive( myStage.otoGameModeDict );
        }

        // The atlas is set even when the music id is unknown; then the sprite name stays as it
        // was.
        jacketImage.atlas = atlas;
        if( MusicData.musicList.ContainsKey( this.myStage.music_id ) ) {
            jacketImage.spriteName = MusicData.musicList[this.myStage.music_id].jacket_name;
        }




        // The band name goes into pointStageNameLabel; an unknown band_id leaves the label
        // unchanged.
        if ( BandData.bandList.ContainsKey( this.myStage.band_id ) ) {

            BandInfo currentBandInfo    = BandData.bandList[ this.myStage.band_id ];
            pointStageNameLabel.text    = currentBandInfo.name;
        }

        // Overwrites stage_difficult on the stage object it was given, using the grade for its
        // track number and music id; the star grid is drawn from that value.
        this.myStage.stage_difficult = MusicGradeData.GetDifficultyID(myStage.track_number, myStage.music_id);

        starGrid.SetActive(this.myStage.stage_difficult);
    }

    private void OnPushRanking()
    {
        GameObject obj = this.InstantiateObjects( "Prefabs/LiveTour/", "RankingModal", ObjectManager.Instance.MainAnchor );
        Ranking ranking = obj.GetComponent<Ranking>();

        if ( this.event_type == EventTypeInfo.EVENT_TYPE.EventMusic ) {
            // EventMusic events open the EVENT_MUSIC ranking and every other type opens
            // EVENT_SCORE; OnMoveFriendScene is handed to the ranking as its callback.
            ranking.SetActive( this.myStage, this.myEventInfo, OnMoveFriendScene, this.event_type, null, Ranking.RANKING_STAGE_TYPE.EVENT_MUSIC );

        } else {
            ranking.SetActive( this.myStage, this.myEventInfo, OnMoveFriendScene, this.event_type, null, Ranking.RANKING_STAGE_TYPE.EVENT_SCORE);
        }
    }

    private void OnMoveFriendScene()
    {
        ObjectManager.Instance.sceneCon.onPushPanelFriend();
    }


    //クリアしたときのソウル属性名と数値を設定する
    private void SetClearBaseSoul()
    {
        AtlasUtility.SettingSpriteNameSoulAttributeIcon(this.myStage.attribute, pointStageClearAttrIcon, pointStageSoulNameLabel);
        pointStageSoulValueLabel.text = myStage.stage_soul.ToString();
    }

    private void OnPushQuest(){
        // The stage must be displayable and the event type still open; if either check fails the
        // receiver gets OnStageEnded instead of a selection.
        if (DispStage() && ! myEventInfo.IsEventClose(this.event_type) ){
            CallbackSelectQuest();
        }else{
            eventReceiver.OnStageEnded();
        }
    }

    public bool DispStage() {
        return myStage.StageOnDisplay();
    }

    private void CallbackSelectQuest()
    {
        if( this.myStage.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART ) {
            int use_heart = this.myStage.use_stamina;

            // Hearts have three cases. A cost above stamina_max shows a rank message; enough
            // current stamina selects the stage; otherwise a shortage window opens with
            // OnHeartEmpty. With cost 30, max 25 gives the rank message, and max 50 with current
            // 20 gives the shortage window.
            if( UserData.stamina_max < use_heart ) {
                popOKWindow( Messages.GetMessageByNeedStaminaRank( use_heart ) );
            } else if( UserData.stamina >= use_heart ) {
                eventReceiver.OnQuestSelectButton( this.myStage );
            }else{
                popOKWindow("ハートが足りません\nハートを回復する必要があります", OnHeartEmpty);
            }

        } else if( this.myStage.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL) {
            // Soundoll needs only a current-balance check. Tapping a stage with any other stamina
            // type does nothing.
            if( UserData.soundoll >= this.myStage.use_stamina ) {
                eventReceiver.OnQuestSelectButton( this.myStage );
            } else {
                popErrorWindow( "サウンドルが足りません" );
            }
        }
    }

    public void DestoryObject()
    {
        Destroy(this.gameObject);
    }
}
