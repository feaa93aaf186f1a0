/*
 * Runs the Event09 stage-select page. On activation it uses the selected area's open_type to
 * choose the normal or extra layout, fills the score and next-reward labels, and starts a chain of
 * banner image requests. setImageData moves imageLoadState one step per texture: release frame,
 * area banner, reward frame, then stage title. The last step builds the stage buttons. A stage tap
 * passes several checks before a roulette confirmation modal opens, and that modal's OK hands the
 * stage to Event09_PageController and moves to the roulette page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event09_SelectStage : ReleaseEventTypePageBase
{
    public const string PREFAB_NAME = "Event09_SelectStage";
    /// <summary>
    /// Areas with this open_type use the extra layout, which hides the episode button and skips the
    /// area release frame.
    /// </summary>
    const int AREA_OPEN_TYPE_EXTRA = 2;


	protected const string IMAGE_STAGE_TEXT_BG = "event_stage_title_bg.png";
	protected const string IMAGE_AREA_RELEASE_FRAME = "event_area_release_frame.png";

	/// <summary>
	/// Local Y given to rewardObject once the reward frame is set; the extra layout uses the higher
	/// value.
	/// </summary>
	const float normalRewardObjectPosY = -325f;
	const float extraRewardObjectPosY = -243f;

	/// <summary>
	/// Marks which image request is pending, so setImageData knows where an incoming texture goes
	/// and what to request next.
	/// </summary>
	protected enum ImageLoadState
	{
		NONE = 0,
		AREA_RELEASE_FRAME,
		AREA_BANNER,
		EVENT_REWARD_FRAME,
		STAGE_TITLE,
	}

	protected ImageLoadState imageLoadState = ImageLoadState.NONE;

    public GameObject normalStageParentObject;
    public GameObject extraStageParentObject;

	public UITexture areaBannerTexture;

	public UITexture areaReleaseBaseTexture;

	public UIButton buttonEpisode;//エピソードボタン


	public UITexture[] titleBackgroundTexture;
	public UITexture textureEventRewardFrame;
	public UISprite[] spriteStageBg;

    public GameObject objectExtraArea;
    public GameObject objectNormalArea;
    public Transform rewardObject;

    public GameObject allAreaOpenObject;
    public GameObject allAreaNotOpenObject;

    public UILabel releasePointLabel;

    public UILabel labelUserScore;
    public UILabel labelUserRank;

    public ItemIcon itemIcon;
    public GameObject objectItemCountSign;
    public UILabel labelItemCount;
    public UILabel labelNextPoint;
    public UILabel labelItemName;

	protected ReleaseEventStageInfo releaseEventStageInfo = null;

	protected Dictionary<int,EventAreaInfo> eventAreaList;
	protected Dictionary<int,ReleaseEventStageInfo> eventStageList;

    /// <summary>
    /// Set once in SetActive and read by setImageData, CreateStageList, GetImageEnd and
    /// CheckDispStageObjects.
    /// </summary>
    protected bool isExtraArea = false;

    GameObject getEventRankingObj;

	protected bool modalFlg;

	public override void SetActive (PageSequencerBase in_sequencer)
	{
        base.SetActive (in_sequencer);

        // Reset first so an area id missing from the list falls back to the normal layout.
        isExtraArea = false;
        var areaId = sequencer.selectAreaId;

        eventAreaList = sequencer.eventTypeInfo.areaList;
        // True only when every area is open; an empty area list also counts as all clear.
        var isAreaAllClear = true;
        foreach(var area in eventAreaList){
            if(!area.Value.isOpen){
                isAreaAllClear = false;
                break;
            }
        }

        if (eventAreaList.ContainsKey (areaId)) {
            var targetArea = eventAreaList[areaId];
            isExtraArea = targetArea.open_type == AREA_OPEN_TYPE_EXTRA;
            buttonEpisode.gameObject.SetActive(!isExtraArea);//エピソードボタン表示切替
        } else {
            buttonEpisode.isEnabled = false;
        }


        objectNormalArea.SetActive (!isExtraArea);
        objectExtraArea.SetActive (isExtraArea);

        SetUserScore();
        SetNextReward();

        // Extra areas start the chain at the banner, skipping the release frame and the release
        // point display.
        if (isExtraArea) {
            imageLoadState = ImageLoadState.AREA_BANNER;
            GetAreaBannerTexture ();
        } else {
            var nextPoint = sequencer.eventTypeInfo.GetNextAreaReleasePoint(0);

            // The two objects are never both shown. With all areas open or nextPoint 0, the
            // all-open object shows; with nextPoint 300 and a closed area, the not-open object
            // shows and the label reads 300.
            allAreaOpenObject.SetActive(isAreaAllClear || nextPoint == 0);
            allAreaNotOpenObject.SetActive(!isAreaAllClear && nextPoint > 0);

            releasePointLabel.text = nextPoint.ToString();

            imageLoadState = ImageLoadState.AREA_RELEASE_FRAME;
            getImageData (sequencer.eventBannerInfo.GetFilePath(), IMAGE_AREA_RELEASE_FRAME, sequencer.eventBannerInfo.version_id);
        }
    }

	protected void GetAreaBannerTexture()
	{
        var imageFileName = "area_banner_" + sequencer.selectAreaId.ToString() + ".png";
		getImageData ( sequencer.eventBannerInfo.GetFilePath(), imageFileName, sequencer.eventBannerInfo.version_id );
    }

    public override void setImageData(Texture2D img)
    {
    	// Each case stores its texture, then sets the next state before requesting the next image,
    	// so that texture lands in the following case.
    	switch( imageLoadState )
    	{
    	case ImageLoadState.AREA_RELEASE_FRAME:
    		areaReleaseBaseTexture.gameObject.SetActive(true);
    		areaReleaseBaseTexture.mainTexture = img;
    		areaReleaseBaseTexture.MakePixelPerfect();
    		imageLoadState = ImageLoadState.AREA_BANNER;
    		GetAreaBannerTexture();
    		break;

    	case ImageLoadState.AREA_BANNER:
    		areaBannerTexture.gameObject.SetActive(true);
    		areaBannerTexture.mainTexture = img;
    		areaBannerTexture.MakePixelPerfect();
    		imageLoadState = ImageLoadState.EVENT_REWARD_FRAME;
    		getImageData ( sequencer.eventBannerInfo.GetFilePath(), "event_reward_frame.png", sequencer.eventBannerInfo.version_id );
    		break;

       	case ImageLoadState.EVENT_REWARD_FRAME:
    		textureEventRewardFrame.gameObject.SetActive(true);
    		textureEventRewardFrame.mainTexture = img;
    		textureEventRewardFrame.MakePixelPerfect();

    		var posY = isExtraArea ? extraRewardObjectPosY : normalRewardObjectPosY;
    		// Keeps X; Z becomes 0 because the two-argument Vector3 constructor sets it to zero.
    		rewardObject.localPosition = new Vector3 (rewardObject.localPosition.x, posY);

    		imageLoadState = ImageLoadState.STAGE_TITLE;
    		getImageData ( sequencer.eventBannerInfo.GetFilePath(), IMAGE_STAGE_TEXT_BG, sequencer.eventBannerInfo.version_id );
    		break;

    	case ImageLoadState.STAGE_TITLE:
    		// One texture serves every title background, and the stage list is built only after
    		// this last image is in place.
    		foreach( var texture in titleBackgroundTexture )
			{
				texture.mainTexture = img;
			}

			CreateStageList();
			break;
		}
	}

	protected virtual void SetUserScore()
    {
        if (sequencer.eventTypeInfo.user_score <= 0)
        {
            labelUserScore.text = "-----";
        }
        else
        {
            labelUserScore.text = sequencer.eventTypeInfo.user_score.ToString();
        }
    }

    protected virtual void SetNextReward()
    {
        EventRewardInfo nextReward = null;
        // getNextPointGift is called only when the point reward list has entries; otherwise, or on
        // a null result, the reward labels keep their previous contents.
        if (sequencer.eventTypeInfo.pointRewardList != null
            && sequencer.eventTypeInfo.pointRewardList.Count > 0)
        {
            nextReward = sequencer.eventTypeInfo.getNextPointGift();
        }

        if (nextReward != null)
        {
            itemIcon.SetActive(nextReward.item_type,
                nextReward.item_id,
                nextReward.item_id,
                nextReward.item_name);

            // The count sign is shown only for item_type 10.
            bool isCard = nextReward.item_type == 10;
            objectItemCountSign.SetActive(isCard);

            labelItemName.text = nextReward.item_name;
            labelItemCount.text = nextReward.item_count.ToString();

            labelNextPoint.text = sequencer.eventTypeInfo.next_reward_point.ToString();
        }
    }
		
	/// <summary>
	/// Needs both the selected area and its episode. A cleared area opens the episode modal with
	/// MoveEpisodeScene as its callback; an uncleared one shows a popup with the points from
	/// GetNextAreaReleasePoint(0).
	/// </summary>
	void OnEpisodeButton()
	{
		Episode targetEpisode = null;
		EventAreaInfo targetArea = null;

		int areaId = sequencer.selectAreaId;
		
		if (eventAreaList.ContainsKey (areaId))
		{
			targetArea = eventAreaList[areaId];
			targetEpisode = targetArea.areaEpisode;
		}

		if (targetEpisode != null && targetArea != null) 
		{
			if (targetArea.isClear)
			{	
				//エピソード確認モーダル呼び出し
				GameObject obj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventEpisodeModal", base.gameObject );
				var eventEpisodeModal = obj.GetComponent<EventEpisodeModal>();
				eventEpisodeModal.SetActive(sequencer.eventInfo.event_name, targetEpisode, MoveEpisodeScene, null);
			}
			else
			{
				int next_point = sequencer.eventTypeInfo.GetNextAreaReleasePoint(0);

				string desc = string.Format("エピソード未解放です。\n\nイベントptを貯めて\nエピソードを解放してください。\n\nエピソード解放まで\nあと[ffcc66]{0}pt", next_point.ToString());
				
				popOKWindow(desc);
			}
		}
	}


	void MoveEpisodeScene()
	{
		ObjectManager.Instance.sceneCon.onPushPanelEpisode ( true );
	}


	/// <summary>
	/// Tints the stage backgrounds and creates a button for each stage whose StageOnDisplay is
	/// true, under the active layout's parent. selectAreaId must be a key of eventAreaList, since
	/// the indexer throws for a missing key.
	/// </summary>
	void CreateStageList()
    {
    	foreach(var sprite in spriteStageBg)
    	{
			sprite.color = sequencer.eventBannerInfo.GetEventTypeBgStageColor((int)sequencer.eventType);
		}


        // Counts only created buttons, so stages A, hidden B and C get indexes 0 and 1.
        var stageIndex = 0;
        var areaId = sequencer.selectAreaId;
        var targetArea = eventAreaList[areaId];//エリアデータ取得
        eventStageList = targetArea.eventStageList;//ステージリストのセット

	    foreach (var elm in eventStageList) 
	    {
	        if (elm.Value.StageOnDisplay())
	        {
	            GameObject obj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", 
	                "Event09_StageButton", isExtraArea? extraStageParentObject : normalStageParentObject );
	            
	            var eventButton = obj.GetComponent<Event09_StageButton>();
	            eventButton.SetActive(stageIndex, elm.Value, sequencer.eventBannerInfo, OnSelectStage, GetImageEnd);
	    	   	
	    	   	stageIndex++;
            }
        }
    }

	/// <summary>
	/// Runs after each button's texture is set, so the grid is laid out again whatever order the
	/// buttons finish in.
	/// </summary>
	protected void GetImageEnd()
	{
		UIGrid uiGrid = isExtraArea? extraStageParentObject.GetComponent<UIGrid>() : normalStageParentObject.GetComponent<UIGrid>();
		uiGrid.Reposition();
	}

	/// <summary>
	/// The first failing check returns. The checks run in this order: modal open, event closed,
	/// stage no longer displayed (page reload), use_stamina above stamina_max, then IsStagePlayOK
	/// results -1 and -2.
	/// </summary>
	void OnSelectStage(ReleaseEventStageInfo in_releaseEventStageInfo)
    {
		if (modalFlg)
		{
			return;
		}
			
        if (sequencer.eventInfo.IsEventClose())
        {
            sequencer.eventReceiver.OnEventEnded();
            return;
        }

		releaseEventStageInfo = in_releaseEventStageInfo;
		if ( !releaseEventStageInfo.StageOnDisplay() )
		{
			sequencer.NextSequence((int)Event09_PageController.PageType.STAGE_RELOAD);
			return;
		}

		//スタミナ回復量チェック
		int useStamina = releaseEventStageInfo.use_stamina;
		// Compares against the maximum, not current stamina: a cost above the cap cannot be met by
		// recovering.
		if (UserData.stamina_max < useStamina)
		{
			popOKWindow ("プレイするためのハートが足りていません。ランクを上げてね！");
			return;
		}

		//スタミナが足りな場合はキャンセル
		int resultNum = releaseEventStageInfo.IsStagePlayOK();
		if (resultNum == -1)
		{
			popErrorWindow ("ハートが足りません\nハートを回復する必要があります", OnHeartEmpty );
			return;
		}

		if (resultNum == -2)
		{
			popErrorWindow ("サウンドルが足りません");
			return;
		}

		modalFlg = true;

		GameObject obj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", "Event09_CheckRouletteModal", base.gameObject );
		var checkRouletteModal = obj.GetComponent<Event09_CheckRouletteModal>();
		checkRouletteModal.SetActive(releaseEventStageInfo, OnOKButton, OnCancelButton);
    }

    protected void OnHeartEmpty()
    {
        GameObject obj = InstantiateObjects ("Prefabs/3_ShopItems/", "302_1HeartCureModal", ObjectManager.Instance.MainAnchor );
        HeartCure heartCure = obj.GetComponent<HeartCure> ();
        heartCure.SetActive (true);
    }

	/// <summary>
	/// Stores the chosen stage on the page controller, switches to the roulette page and reopens
	/// stage taps.
	/// </summary>
	void OnOKButton()
    {
        (sequencer as Event09_PageController).selectStageInfo = releaseEventStageInfo;
        pageSequencer.NextSequence((int)Event09_PageController.PageType.ROULETTE);
		modalFlg = false;
	}

	void OnCancelButton()
	{
		modalFlg = false;
	}

    /// <summary>
    /// Ignored while a scene modal is shown; a temporary GameObject hosts GetEventRanking and is
    /// destroyed in the result callback.
    /// </summary>
    void OnRankingButton()
    {
    	if (!ObjectManager.Instance.sceneCon.modalApearing)
		{
    	    getEventRankingObj = new GameObject();

    	    var getEventRanking = getEventRankingObj.AddComponent<GetEventRanking>();
    	    getEventRanking.GetEventTotalRanking(sequencer.eventInfo.event_id, (int)sequencer.eventType,
    	        OnGetRankingDataFinished);
    	}
    }

	/// <summary>
	/// Saves the rank, refreshes the score label and opens the ranking modal with both lists and
	/// OnMoveFriendScene.
	/// </summary>
	void OnGetRankingDataFinished (int userRank, int point, List<RankingInfo> allRanking, List<RankingInfo> friendRanking)
	{
        Utility.DestroyObj(getEventRankingObj);

	    sequencer.eventTypeInfo.user_rank = userRank;
	    SetUserScore();

        GameObject obj = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", base.gameObject);
        var rankingController = obj.GetComponent<ReleaseEventRankingController>();
        rankingController.SetActive(sequencer.eventInfo, sequencer.eventType, sequencer.eventBannerInfo,
            allRanking, friendRanking, OnMoveFriendScene);
           
    }

    void OnMoveFriendScene()
    {
        StartCoroutine(GoFriendSceneWithWait());
    }

    /// <summary>
    /// Waits half a second of scaled game time before pushing the friend panel.
    /// </summary>
    IEnumerator GoFriendSceneWithWait()
    {
        yield return new WaitForSeconds(0.5f);
        ObjectManager.Instance.sceneCon.onPushPanelFriend();
    }


	/// <summary>
	/// Requests a single reload at the first displayed button whose stage is no longer displayable.
	/// </summary>
	protected virtual void CheckDispStageObjects()
	{
        Event09_StageButton[] stageButtons = null;
        if (isExtraArea)
        {
            stageButtons = extraStageParentObject.GetComponentsInChildren<Event09_StageButton>();
        }
        else
        {
            stageButtons = normalStageParentObject.GetComponentsInChildren<Event09_StageButton>();
        }

        foreach (var stageButton in stageButtons)
        {
            if (!stageButton.releaseEventStageInfo.StageOnDisplay())
            {
                sequencer.NextSequence((int)Event09_PageController.PageType.STAGE_RELOAD);
                break;
            }
        }
	}

    /// <summary>
    /// A closed event takes priority; the stage check runs only while the event is open.
    /// </summary>
    public override void UpdateEventPageState()
	{
        if (sequencer.eventInfo.IsEventClose())
        {
			sequencer.eventReceiver.OnEventEnded();
        }
		else
		{
			CheckDispStageObjects();
		}
	}
}
