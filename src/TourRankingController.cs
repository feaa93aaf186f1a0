/*
 * Shows a tour stage's ranking panel with two tabs, top ranking and friends, fetching each tab's
 * list once from the server and then rendering it ten rows at a time. SetActive fills the stage
 * header (name, band, music, jacket, difficulty stars, best grade and score), starts loading the
 * jacket atlas and requests the top ranking. SetRanking receives each response, records the user's
 * own rank and score, and passes the rows through CreateRankingList to CreateRankingItems. Later
 * pages are appended by OnPushGetNextButton, which Update triggers on a drag. activeRankingType (1
 * or -1) selects which list, offset, counter and parent every shared method works on, and
 * processingFlg blocks tab switches and paging while a request is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TourRankingController : common_Controller {

    /// <summary>
    /// The two values are negatives of each other, so SwitchRankingType can toggle between them by
    /// multiplying by -1.
    /// </summary>
    private const int RANKING_TOP100 = 1;
    private const int RANKING_FRIEND = -1;
    
    private const string ACTIVE_STAR_NAME = "hosi";
    private const string UN_ACTIVE_STAR_NAME = "hosi_2";

    /// <summary>
    /// Number of ranking rows instantiated per batch, whether on first display or on each further
    /// page.
    /// </summary>
    private const int GET_LIMIT = 10;
    
    private int activeRankingType;

    public UILabel myRankLabel;
    public UILabel stageNumLabel;
    public UILabel stageNameLabel;
    public UILabel bandNameLabel;
    public UILabel musicTitleLabel;
    public UILabel myScoreLabel;

    public GameObject emptyLabel;

    public UISprite myBandJacketSprite;
    public UISprite myStageRankSprite;
    public UISprite[] starSprites;
    public UISprite friendRankingSprite;
    public UISprite topRankingSprite;
    
    public GameObject myFriendRankObject;
    public GameObject myTopRankObject;
    public GameObject friendRankingObject;
    public GameObject topRankingObject;
    
    public Transform t_friendParent;
    public Transform t_topParent;
    
    private bool myRankingSetFlg;
    /// <summary>
    /// myFriendRank holds the rank the server reports for the user, while myFriendListRank is the
    /// user's 1-based position in the locally sorted friend list, which is the value the friend
    /// tab's label shows.
    /// </summary>
    private int myFriendRank;
    private int myFriendListRank;
    private int myTopRank;
    private int myScore;
    
    /// <summary>
    /// The user's own entry, filled once from the first response and inserted into the friend list
    /// so the user appears among friends.
    /// </summary>
    private RankingInfo myRankingInfo = new RankingInfo();
    
    private List<RankingInfo> friendRankingList;
    private List<RankingInfo> TopRankingList;

    private bool friendEmptyFlg;

    [HideInInspector]
    public Color firstRankColor;
    [HideInInspector]
    public Color secondRankColor;
    [HideInInspector]
    public Color thirdRankColor;
    [HideInInspector]
    public Color otherRankColor;

    private TourStageInfo myTourStage;
    private string branch_str = string.Empty;

    [HideInInspector]
    public bool processingFlg;

    /// <summary>
    /// callbackLimit is the number of row buttons created in the current batch; SetImageEnd
    /// compares callbackCount against it to detect when the whole batch has finished.
    /// </summary>
    private int callbackLimit;
    private int callbackCount;

    /// <summary>
    /// Reset by SetActive so only the first response after opening fills myRankingInfo.
    /// </summary>
    private bool firstSetCheckFlg = true;
    /// <summary>
    /// The selected tab's sprite is drawn one depth above the other tab's sprite.
    /// </summary>
    private int activePanelDepth = 26;
    private int unActivePanelDepth = 25;

    void Update() {
        base.checkEnd();

        Vector3 buttonPoint;

        // Uses the next-button position of the visible tab to decide whether a drag may request
        // more rows.
        if ( activeRankingType == RANKING_FRIEND )
            buttonPoint = getNextButtonFriend.transform.position;                    
        else
            buttonPoint = getNextButtonTop.transform.position; 

        if( Input.GetMouseButtonDown( 0 ) ) {
            touchPos = Input.mousePosition;
            onTouchFlg = true;
        }

        // While the pointer is held, the previous and current positions are kept so movement
        // between frames can be detected.
        if( onTouchFlg ) {
            touchPosBk = touchPos;
            touchPos   = Input.mousePosition;
        }
        
        if( Input.GetMouseButtonUp( 0 ) ) {
            onTouchFlg = false;
        }

        // A new batch is requested only when no request is pending, the pointer moved since the
        // last frame while held, and the tab's next button is above world y -0.4. Clearing
        // onTouchFlg makes one drag fire one request.
        if( !processingFlg && onTouchFlg && touchPos != touchPosBk && buttonPoint.y > -0.4 ) {
            onTouchFlg = false;
            OnPushGetNextButton();
        }
    }

    public void SetActive( TourStageInfo myTourStage, string branch_str, bool eventRankingFlg ) {
        // eventRankingFlg is read by SetRankingBase and SetRanking, so it must be set before the
        // main SetActive runs.
        this.eventRankingFlg = eventRankingFlg;
        SetActive( myTourStage, branch_str );
    }

    public void SetActive( TourStageInfo myTourStage, string branch_str ) {
        onModal_Appear();
        
        this.myTourStage = myTourStage;
        this.branch_str  = branch_str;

        // init value
        activeRankingType = RANKING_TOP100;
        // Resetting this lets the first response after opening fill the user's own entry again.
        firstSetCheckFlg  = true;
        SetRankingBase();
        SetActiveRankingObject();
        
        // get jacket atlas
        getAssetsData( "BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version );
        // The top tab is the default, so only its list is requested up front; the friend list is
        // fetched on the first switch to that tab.
        GetTopRanking();
    }
    
    public override void setAssetsData( AssetBundle i_asset ) {
        // Takes the icons_Jacket prefab from the bundle, uses its UIAtlas for the jacket sprite
        // and replaces the atlas material's shader with one loaded from Resources.
        GameObject atlas = i_asset.Load( "icons_Jacket" ) as GameObject;

        myBandJacketSprite.atlas = atlas.GetComponent<UIAtlas>();
        myBandJacketSprite.atlas.spriteMaterial.shader = Resources.Load( "Shader/TransparentColored" ) as Shader;
    }

    private void SetRankingBase() {
        // set bar text
        stageNameLabel.text  = myTourStage.name;

        SetBandName();

        musicTitleLabel.text = myTourStage.music_title;
        myBandJacketSprite.spriteName = MusicData.musicList[ myTourStage.music_id ].jacket_name;
        SetDifficultyStars();

        // In event mode the grade and score are left here and filled instead by SetRanking from
        // the server's best score.
        if( !eventRankingFlg ) {
            if( myTourStage.isNew ) {
                myStageRankSprite.gameObject.SetActive( false );
            } else {
                // A maxGrade of 0 shows the same sprite as grade 1; for example, maxGrade 3 builds
                // the name "rank_03".
                if( myTourStage.maxGrade == 0 )
                    myStageRankSprite.spriteName = "rank_01";
                else
                    myStageRankSprite.spriteName = "rank_0" + myTourStage.maxGrade.ToString();
            }

            // A best score of 0 or less is shown as dashes.
            if( myTourStage.max_score > 0 )
                myScoreLabel.text = myTourStage.max_score.ToString();
            else
                myScoreLabel.text = "-----";
        }
    }

    private void SetMyBestData() {
    }

    // switch ranking type preforming button
    public void SwitchRankingType() {
        // Only flips the type between 1 and -1; callers follow it with SetActiveRankingObject to
        // update the display.
        activeRankingType *= -1;
    }

    private void SetBandName() {
        // get band_id
        int band_id = MusicData.getBandID( myTourStage.music_id );
        
        // set band name
        string band_name = BandData.bandList[ band_id ].name;
        
        // set band name label
        bandNameLabel.text = band_name;
    }
    
    // set active ranking list
    private void SetActiveRankingObject() {
        // top
        if( activeRankingType == RANKING_TOP100 ) {
            // Shows the top tab's own-rank box and list, hides the friend ones, and raises the top
            // tab sprite above the friend sprite.
            myTopRankObject.SetActive( true );
            myFriendRankObject.SetActive( false );
            topRankingObject.SetActive( true );
            friendRankingObject.SetActive( false );
            topRankingSprite.depth = activePanelDepth;
            friendRankingSprite.depth = unActivePanelDepth;

            // topRankingGetCount above 0 means SetRanking has already created TopRankingList, so
            // its Count is read only after the first fetch; the empty label then shows when no
            // scored rows came back.
            if( ( topRankingGetCount > 0 ) && ( TopRankingList.Count == 0 ) )
                emptyLabel.SetActive( true );
            else
                emptyLabel.SetActive( false );

            // The next button stays visible while rows remain past the current offset; for
            // example, 35 rows with offset 30 keep it shown.
            if( TopRankingList != null )
                getNextButtonTop.SetActive( topRankingOffset < TopRankingList.Count );
        }
        // friend
        else {
            myTopRankObject.SetActive( false );
            myFriendRankObject.SetActive( true );
            topRankingObject.SetActive( false );
            friendRankingObject.SetActive( true );
            topRankingSprite.depth    = unActivePanelDepth;
            friendRankingSprite.depth = activePanelDepth;
            
            // Same rule as the top tab: the empty label appears only after a fetch has created the
            // friend list and that list is empty.
            if( ( friendRankingGetCount > 0 ) && ( friendRankingList.Count == 0 ) )
                emptyLabel.SetActive( true );
            else
                emptyLabel.SetActive( false );

            if( friendRankingList != null )
                getNextButtonFriend.SetActive( friendRankingOffset < friendRankingList.Count );
        }
    }
    
    private void SetMyRankLabel() {
        string str = "-----";

        // top100 tab
        if( activeRankingType == RANKING_TOP100 ) {
            // Dashes are shown unless the user has a nonzero rank and a positive score; this tab
            // uses the server rank.
            if( ( myTopRank != 0 ) &&  ( myScore > 0 ) ) {
                str = myTopRank.ToString();
                myRankLabel.text = str;
            }
            else {
                myRankLabel.text = str;
            }
        }
        // friend tab
        else {
            // The friend tab shows the user's position in the locally sorted friend list rather
            // than the server rank.
            if( friendEmptyFlg ) {
                myRankLabel.text = str;
                return;
            }
        
            if( ( myFriendListRank != 0 ) &&  ( myScore > 0 ) ) {
                str = myFriendListRank.ToString();
                myRankLabel.text = str;
            }
            else {
                myRankLabel.text = str;
            }
        }
    }
    
    // set stars
    private void SetDifficultyStars() {
        int difficult;
        difficult = myTourStage.stage_difficult;

        for( int i = 0; i < starSprites.Length; ++i ) {
            // Lights the first stage_difficult stars and dims the rest; for example, difficulty 3
            // with five sprites lights three.
            if( i < difficult )
                starSprites[i].spriteName = ACTIVE_STAR_NAME;
            else
                starSprites[i].spriteName = UN_ACTIVE_STAR_NAME;
        }
    }

    // get friend ranking
    private void GetFriendRanking() {
        // processingFlg stays set until SetRanking or MissedGetFriendRanking clears it. A single
        // call requests up to 100 entries from offset 0, and paging is then done locally.
        processingFlg = true;

        callbackCount = 0;        
        ConnectContainer connector = new ConnectContainer();
        connector.url = "http://api.example/1/TourNew/getFriendRanking";

        connector.key_value.Add( "user_id",       UserData.id.ToString() );
        connector.key_value.Add( "tour_stage_id", myTourStage.id.ToString() );
        connector.key_value.Add( "offset",        "0" );
        connector.key_value.Add( "limit",         "100" );
        connector.key_value.Add( "is_event",      "0" );
        
        // Failures go to MissedGetFriendRanking, which can open the friend-empty modal.
        connector.SuccessedCallBack = SetRanking;
        connector.MissedCallBack    = MissedGetFriendRanking;
        
        base.getJson( connector );
    }

    // get top ranking
    private void GetTopRanking() {
        processingFlg = true;

        callbackCount = 0;        
        ConnectContainer connector = new ConnectContainer();
        connector.url = "http://api.example/1/TourNew/getStageRanking";
        
        connector.key_value.Add( "user_id",       UserData.id.ToString() );
        connector.key_value.Add( "tour_stage_id", myTourStage.id.ToString() );
        connector.key_value.Add( "offset",        "0" );
        connector.key_value.Add( "limit",         "100" );
        connector.key_value.Add( "is_event",      "0" );
        
        // Only a success callback is registered for the top ranking request.
        connector.SuccessedCallBack = SetRanking;
        
        base.getJson( connector );
    }

    // set ranking
    private void SetRanking( object i_json ) {
        // The response is expected to carry a "user" object with the user's own data and a
        // "ranking" array of rows.
        Dictionary<string, object> json = i_json as Dictionary<string, object>;
        
        // user
        Dictionary<string, object> user = json[ "user" ] as Dictionary<string, object>;
        
        // ranking
        List<object> ranking = json[ "ranking" ] as List<object>;
        
        // set user ranking value
        myScore = Utility.changeIntItem( user[ "max_score" ] );
        
        // The first response for a tab records the user's server rank and creates that tab's list.
        // The tab's get counter then rises here, and CreateRankingItems raises it again for each
        // batch it renders.
        if( activeRankingType == RANKING_FRIEND ) {
            if( friendRankingGetCount == 0 ) {
                myFriendRank = Utility.changeIntItem( user[ "rank" ] );
                friendRankingList = new List<RankingInfo>();
            }

            friendRankingGetCount ++;
        }
        
        if( activeRankingType == RANKING_TOP100 ) {
            if( topRankingGetCount == 0 ) {
                myTopRank = Utility.changeIntItem( user[ "rank" ] );
                TopRankingList = new List<RankingInfo>();
            }

            topRankingGetCount ++;
        }
        
        if( firstSetCheckFlg ) {
            firstSetCheckFlg = false;
            myRankingInfo.isUser        = true;
            myRankingInfo.rank          = Utility.changeIntItem( user[ "rank" ] );
            myRankingInfo.user_name     = Utility.changeStringItem( user[ "nickname" ] );
            myRankingInfo.user_level    = Utility.changeIntItem( user[ "user_level" ] );
            myRankingInfo.max_score     = Utility.changeIntItem( user[ "max_score" ] );

            // The leader card is copied from the main deck only when that deck has a leader.
            if( DeckData.MainDeck.haveLeader ) {
                myRankingInfo.leaderCard    = DeckData.MainDeck.getLeader;
            }
            
            // In event mode the grade is computed locally: gradeNum starts at 1 and rises for each
            // threshold in grade_arr that the score reaches. For example, thresholds {1000, 2000,
            // 3000} and score 2500 give gradeNum 3, which builds the name "rank_03". nullFlg stays
            // true, hiding the sprite, when no threshold is positive.
            if( eventRankingFlg ) {
                int[] grade_arr = MusicGradeData.GetGrade( myTourStage.track_number, myTourStage.music_id );

                int arr_count = 0;
                int gradeNum = 1;
                myScore = myRankingInfo.max_score;

                bool nullFlg = true;
                
                for( ; arr_count < grade_arr.Length; arr_count ++ ) {
                    if( grade_arr[ arr_count ] > 0 && nullFlg ) {
                        nullFlg = false;
                    }
                    if( myScore >= grade_arr[ arr_count ] ) {
                        gradeNum ++;
                    }
                }

                Messages.DebugLog( "all loop end" );
                Messages.DebugLog( "arr_count = " + arr_count );

                // A score of 0 hides the grade sprite and shows dashes, whatever the thresholds
                // are.
                if( myScore > 0 ) {
                    myStageRankSprite.spriteName = "rank_0" + gradeNum.ToString();
                    myScoreLabel.text = myScore.ToString();
                }
                else {
                    nullFlg = true;
                    myScoreLabel.text = "-----";
                }

                Messages.DebugLog( "nullFlg = " + nullFlg );

                myStageRankSprite.gameObject.SetActive( !nullFlg );
            }
        }
        
        processingFlg = false;
        
        // create ranking list
        CreateRankingList( ranking );

        // set my rank
        SetMyRankLabel();
    }

    /// <summary>
    /// A result of -3 clears the label and opens the friend-empty modal with a link to the friend
    /// scene; any other failure only clears processingFlg.
    /// </summary>
    private void MissedGetFriendRanking( object i_json ) {
        Dictionary<string, object> json = i_json as Dictionary<string, object>;

        processingFlg = false;

        if( json.ContainsKey( "result" ) && Utility.changeIntItem( json[ "result" ] ) == -3 ) {
            myRankLabel.text = "-----";
            // create friend empty modal.
            GameObject modal = InstantiateObjects( "Prefabs/1_TourItems/new/", "121_FriendEmptyModal", gameObject );
            modal.GetComponent<FriendEmptyModal>().SetActive( GoFriendScene );
        }
    }

    // make ranking list
    private void CreateRankingList( List<object> i_ranking ) {
        // set next button
        if ( activeRankingType == RANKING_FRIEND )
            getNextButtonFriend.SetActive( i_ranking.Count > 0 );
        else
            getNextButtonTop.SetActive( i_ranking.Count > 0 );
        
        // add list
        foreach( Dictionary<string, object> item in i_ranking ) {
            // Rows with a max_score of 0 are dropped from both lists. Top rows take their display
            // index directly from the server rank, while friend rows get their index after sorting
            // in CreateFriendRanking.
            RankingInfo rank_info = SetRankingOne( item );

            if ( activeRankingType == RANKING_FRIEND ) {
                if( rank_info.max_score != 0 )
                    friendRankingList.Add( rank_info );
            }
            else {
                rank_info.index = rank_info.rank;

                if( rank_info.max_score != 0 )
                    TopRankingList.Add( rank_info );
            }
        }
        
        if ( activeRankingType == RANKING_FRIEND )
            CreateFriendRanking();    
        else
            CreateTopRanking();
    }
    
    // create friend ranking
    private void CreateFriendRanking() {
        // add my data
        if( !myRankingSetFlg && myRankingInfo != null && myRankingInfo.max_score != 0 ) {
            // The user's own scored entry is added so the user is ranked among friends; the list
            // is then sorted by server rank in ascending order.
            friendRankingList.Add( myRankingInfo );
        }

        // sort by rank
        friendRankingList.Sort( SortRankingList );
        
        // set ranking index
        int index = 1;
        
        // Indices are renumbered 1..n after the sort; for example, friends with server ranks 12,
        // 40 and 7 become 2, 3 and 1. The user's own index is kept for the rank label.
        foreach( RankingInfo rank_info in friendRankingList ) {
            rank_info.index = index;

            if( rank_info.isUser )
                myFriendListRank = rank_info.index;

            index ++;
        }

        CreateRankingItems( friendRankingList, t_friendParent.gameObject );
    }
    
    // create top ranking
    private void CreateTopRanking() {
        // Top rows are rendered in the order the server delivered them.
        CreateRankingItems( TopRankingList, t_topParent.gameObject );
    }
    
    // create objects
    private int friendRankingOffset;
    private int friendRankingGetCount;
    private int topRankingOffset;
    private int topRankingGetCount;

    public GameObject getNextButtonFriend;
    public GameObject getNextButtonTop;
    
    private Vector3 touchPos     = Vector3.zero;
    private Vector3 touchPosBk   = Vector3.zero;
    private bool onTouchFlg;

    /// <summary>
    /// Holds only the row objects of the latest batch; it is cleared before each batch and read by
    /// SetImageEnd.
    /// </summary>
    List<GameObject> rankingBtnList;

    /// <summary>
    /// Renders the next batch of up to GET_LIMIT rows starting at the active tab's offset, under
    /// the given parent, then repositions the grid and saves the new offset.
    /// </summary>
    private void CreateRankingItems( List<RankingInfo> rankingList, GameObject parentObject ) {
        createRankingList = rankingList;

        // create offset
        int createOffset = 0;
        
        if( activeRankingType == RANKING_FRIEND ) {
            createOffset = friendRankingOffset;
            friendRankingGetCount ++;
        }
        else {
            createOffset = topRankingOffset;
            topRankingGetCount ++;
        }
        
        // callbackLimit counts the rows that will actually be created; for example, 23 rows with
        // offset 20 give 10 - (30 - 23) = 3.
        if( ( createOffset + GET_LIMIT ) > createRankingList.Count ) {
            callbackLimit = GET_LIMIT - ( createOffset + GET_LIMIT - createRankingList.Count );
        }
        else {
            callbackLimit = GET_LIMIT;
        }

        callbackCount = 0;

        if( createRankingList.Count == 0 )
            emptyLabel.SetActive( true );
        else
            emptyLabel.SetActive( false );

        // create limit
        int limit = createOffset + GET_LIMIT;
        
        if( rankingBtnList == null )
            rankingBtnList = new List<GameObject>();
        else
            rankingBtnList.Clear();

        Messages.DebugLog( "rankingObject create" );
        Messages.DebugLog( "createOffset = " + createOffset );
        Messages.DebugLog( "limit = " + limit );
        Messages.DebugLog( "   " );

        // The loop stops at the end of the list, so createOffset ends on the first row not yet
        // rendered.
        for( ; createOffset < limit; createOffset ++ ) {
            if( createOffset < createRankingList.Count ) {
                RankingInfo rankInfo = createRankingList[ createOffset ];
                
                // set color
                Color labelColor = GetMyColor( rankInfo.index );

                // create and set ranking button
                GameObject rankingObj = InstantiateObjects( "Prefabs/1_TourItems/new/", "questRankingButton", parentObject );
                CreateTourRankButton rankButton = rankingObj.GetComponent<CreateTourRankButton>();
                // Each row reports back to SetImageEnd, which counts completed rows against
                // callbackLimit.
                rankButton.SetActive( rankInfo, labelColor, SetImageEnd, CreateTourRankButton.RankingType.SCORE );
                rankingBtnList.Add( rankingObj );

                // check
                debug_CheckVisibleSprite check = rankingObj.GetComponent<debug_CheckVisibleSprite>();

                // The visibility checker on each new row stays off until the whole batch has
                // reported back.
                if( check != null ) {
                    check.active_flg = false;
                }
            }
            else {
                break;
            }
        }

        // set grid, button visible
        if( activeRankingType == RANKING_FRIEND ) {
            UIGrid grid = t_friendParent.GetComponent<UIGrid>();
            grid.Reposition();

            // The next button is hidden once every row of this tab has been rendered.
            if( createOffset >= rankingList.Count ) {
                getNextButtonFriend.SetActive( false );
            }
            else {
                getNextButtonFriend.SetActive( true );
            }
            
            friendRankingOffset = createOffset;
        }
        else {
            UIGrid grid = t_topParent.GetComponent<UIGrid>();
            grid.Reposition();

            if( createOffset >= rankingList.Count ) {
                getNextButtonTop.SetActive( false );
            }
            else {
                getNextButtonTop.SetActive( true );
            }
            
            topRankingOffset = createOffset;
        }
    }
    
    /// <summary>
    /// The list currently being rendered in a batch.
    /// </summary>
    private List<RankingInfo> createRankingList = new List<RankingInfo>();

    // get next ranking
    private void OnPushGetNextButton() {
        List<RankingInfo> rankingList;
        GameObject        parentObject;
        if( activeRankingType == RANKING_FRIEND ) {
            rankingList  = friendRankingList;
            parentObject = t_friendParent.gameObject;
        }
        else {
            rankingList  = TopRankingList;
            parentObject = t_topParent.gameObject;
        }

        // Does nothing if the active tab's list has not been fetched yet.
        if( rankingList == null )
            return;
                
        // set baners
        CreateRankingItems( rankingList, parentObject );
    }

    // sort list
    private int SortRankingList( RankingInfo rank1, RankingInfo rank2 ) {

        // Orders entries by ascending server rank.
        return rank1.rank - rank2.rank;
    }

    private void SetImageEnd() {
        ++ callbackCount;

        Messages.DebugLog( "    " );
        Messages.DebugLog( "SetImageEnd callback" );
        Messages.DebugLog( "CALLBACK : " + callbackCount + " < " + callbackLimit );

        // When every row of the batch has reported back, the visibility checker is turned on for
        // each row except those with rank 1 or a rank at least equal to the number of rows in this
        // batch.
        if( callbackCount == callbackLimit ) {
            Messages.DebugLog( "all create end." );

            for( int i = 0; i < rankingBtnList.Count; i ++ ) {
                debug_CheckVisibleSprite check = rankingBtnList[i].GetComponent<debug_CheckVisibleSprite>();
                CreateTourRankButton rankButton = rankingBtnList[ i ].GetComponent<CreateTourRankButton>();
                RankingInfo rank_info = rankButton.GetMyRankingInfo();

                if( check != null ) {
                    if( rank_info != null ) {
                        if( rank_info.rank == 1 || rank_info.rank >= rankingBtnList.Count ) {
                            check.active_flg = false;
                        }
                        else {
                            check.active_flg = true;
                        }
                    }
                }
            }
        }
    }


    // ranking label color control
    private Color GetMyColor( int rank ) {
        // Ranks 1 to 3 get their own label colors and every other rank uses otherRankColor; the
        // argument is the display index, not the server rank.
        Color retColor = otherRankColor;
        
        if( rank == 1 )
            retColor = firstRankColor;
        
        if( rank == 2 )
            retColor = secondRankColor;

        if( rank == 3 )
            retColor = thirdRankColor;

        return retColor;
    }

    private RankingInfo SetRankingOne( Dictionary<string, object> i_rank ) {
        RankingInfo rankInfo = new RankingInfo();
        
        rankInfo.rank = Utility.changeIntItem( i_rank[ "rank" ] );
        rankInfo.user_level = Utility.changeIntItem( i_rank[ "user_level" ] );
        rankInfo.max_score = Utility.changeIntItem( i_rank[ "max_score" ] );
        rankInfo.user_name = Utility.changeStringItem( i_rank[ "nickname" ] );
        rankInfo.img_name = Utility.changeStringItem( i_rank[ "img_name" ] );

        // Marks the row belonging to the current user by comparing user_id with UserData.id.
        if( Utility.changeLongItem( i_rank[ "user_id" ] ) == UserData.id ) {
            rankInfo.isUser = true;
        }

        // leader
        if( i_rank[ "leader_card" ].GetType() == typeof( Dictionary<string, object> ) ) {
            // json - leader_card
            Dictionary<string, object> leaderCardJson = i_rank[ "leader_card" ] as Dictionary<string, object>;
            // A CardInfo is built only when leader_card was parsed as a JSON object; any other
            // value leaves the row without a leader.
            rankInfo.leaderCard = new CardInfo( leaderCardJson );
        }
        else {
            rankInfo.leaderCard = null;
        }
        
        return rankInfo;
    }

    private IEnumerator reposition_rater( float i_wait_time ) {
        yield return i_wait_time;

        // Repositions the grid of the active tab.
        if( activeRankingType == RANKING_FRIEND ) {
            UIGrid grid = t_friendParent.GetComponent<UIGrid>();
            grid.Reposition();
        }
        else {
            UIGrid grid = t_topParent.GetComponent<UIGrid>();
            grid.Reposition();
        }
    }
    
    // work event
    private void OnPushFriendRanking() {
        // Ignored while the friend tab is already shown or a request is pending. The first visit
        // fetches the list, and later visits reuse it and only refresh the label and the empty
        // modal.
        if( activeRankingType == RANKING_FRIEND || processingFlg )
            return;
        
        SwitchRankingType();
        SetActiveRankingObject();
        if( friendRankingList == null ) {
            GetFriendRanking();
        }
        else {
            SetMyRankLabel();

            if( friendEmptyFlg ) {
                // create friend empty modal.
                GameObject modal = InstantiateObjects( "Prefabs/1_TourItems/new/", "121_FriendEmptyModal", gameObject );
                modal.GetComponent<FriendEmptyModal>().SetActive( GoFriendScene );                
            }
        }
    }

    private bool eventRankingFlg;

    private void GoFriendScene() {
        // Closes this modal before asking the tour root to open the friend scene.
        onModal_Hide();
        ObjectManager.Instance.TourRoot2.GoFriendScene();
    }

    private void CancelFriendScene() {
    }
    
    private void OnPushTopRanking() {
        // Mirrors OnPushFriendRanking: the top list is fetched on first visit and reused
        // afterwards.
        if( activeRankingType == RANKING_TOP100 || processingFlg )
            return;

        SwitchRankingType();
        SetActiveRankingObject();
        if( TopRankingList == null )
            GetTopRanking();
        else
            SetMyRankLabel();
    }
    
    private void OnPushClose() {
        onModal_Hide();
    }
}
