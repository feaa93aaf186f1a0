/*
 * Stage selection page for the area picked by the sequencer's selectAreaId. SetActive chooses
 * between two layouts by the area's open_type: type 2 shows the daily block with rank and score
 * and loads a rank frame image, while any other type shows the episode button and loads the area
 * banner. Both layouts then fill the boss gauge and may open the episode modal on their own.
 * InitFinished builds one quest button for each stage that is on display at server-adjusted time
 * and passes CheckStageData. Images load one at a time, routed by imageLoadState, and the ranking,
 * reward and tutorial handlers open modals only while no other modal is appearing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Event07_StageSelect : ReleaseEventStageSelect
{
	enum ImageLoadState {
		NONE,
		AREA_BANNER,
		GACHA_TUTORIAL_BUTTON,
		EVENT_RANK_FRAME
	}

	public const string PREFAB_NAME = "Event07_StageSelect";
	/// <summary>
	/// Set before each getImageData call so that setImageData knows which texture the returned
	/// image fills.
	/// </summary>
	ImageLoadState imageLoadState;
	public UITexture textureGachaTutorialButtton;
	public UITexture textureRoom;
	public OneWayMeter bossMeter;
	public GameObject objectDaily;
	public UIButton buttonEpisode;
	public UILabel labelUserScore;
	public UILabel labelUserRank;
	GameObject getEventRankingObject;

	public override void SetActive ( PageSequencerBase in_pageSequencer) {
		base.SetActive (in_pageSequencer);

		// Uses the indexer, so selectAreaId must be a key of areaList here.
		EventAreaInfo areaInfo = eventTypeInfo.areaList[ sequencer.selectAreaId ];

		// open_type 2 selects the daily layout; every other value selects the episode layout.
		if( areaInfo.open_type == 2 ){
			objectDaily.SetActive( true );
			SetRankingText();

			if( textureEventRankFrame != null ){
				imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
				getImageData( eventBannerInfo.GetFilePath(), "event_rank_frame_large.png", eventBannerInfo.version_id );
			}
		}else{
			buttonEpisode.gameObject.SetActive( true );
			imageLoadState = ImageLoadState.AREA_BANNER;
			// For example, area id 3 requests "area_banner_3.png".
			string bannerImageName = "area_banner_"+ areaInfo.event_area_id.ToString() +".png";
			getImageData( eventBannerInfo.GetFilePath(), bannerImageName, eventBannerInfo.version_id );
		}


		// ƒ{ƒX‚Q‚°‚Ì•\Ž¦ì¬
		Event07_UserInfo getUserInfo = eventTypeInfo.userEventInfo as Event07_UserInfo;
		// boss_gauge is divided by 100 to get the meter fraction, e.g. a gauge of 45 sets the
		// meter to 0.45.
		bossMeter.SetMeter( getUserInfo.boss_gauge / 100.0f );

		// Runs after the layout is set up, so an episode modal opened from here appears over the
		// finished page.
		CheckEpisodeRelease();
	}


	protected override void InitFinished()
	{
		CreateStageObjects();
	}



	protected override void CreateStageObjects()
	{
		// Server-adjusted clock (local time plus the stored server difference), used to decide
		// which stages are on display.
		DateTime nowTime = DateTime.Now.Add( UserData.seaver_date_diff );
		// Counts only the buttons actually created, so the shown buttons get consecutive indices
		// even when stages are skipped.
		int counter = 0;

		EventAreaInfo areaInfo = eventTypeInfo.areaList[ sequencer.selectAreaId ];

		foreach( KeyValuePair<int, ReleaseEventStageInfo> val in  areaInfo.eventStageList ){
			if( val.Value.StageOnDisplay( nowTime ) == true && CheckStageData(val.Value) == true){
				GameObject objectQuestButton = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventQuestButton", parentStage);
				EventQuestButton questButton = objectQuestButton.GetComponent<EventQuestButton>();
				questButton.SetActive( this, eventInfo, counter, jacketAtlas, eventType, val.Value, areaInfo );
				++counter;
			}
		}
		// The grid is repositioned in a coroutine after all buttons have been added.
		StartCoroutine( GridReposition() );
	}

	/*	ƒXƒe[ƒWƒXƒRƒA‚ðƒZƒbƒg	*/
	void SetRankingText()
	{
		// Numbers appear only when both rank and score are positive; otherwise both labels show
		// dashes.
		if( eventTypeInfo.user_rank>0 && eventTypeInfo.user_score>0 ){
			labelUserRank.text = eventTypeInfo.user_rank.ToString();
			labelUserScore.text = eventTypeInfo.user_score.ToString();
		}
		else{
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
		}
	}

	/*	ƒGƒsƒ\[ƒh‚Ì‰ð•úƒ`ƒFƒbƒN	*/
	void CheckEpisodeRelease()
	{
		int areaId = sequencer.selectAreaId;

		if( eventTypeInfo.areaList.ContainsKey( areaId ) == true ){
			EventAreaInfo areaInfo = eventTypeInfo.areaList[ areaId ];
			
			// Only for non-daily areas whose clear effect is pending: the effect is marked
			// finished before the episode handler runs.
			if( areaInfo.open_type != 2  &&  areaInfo.IsPlayAreaEffect( EventAreaInfo.AreaState.CLEAR ) == true ){
				areaInfo.SetPlayAreaEffectFinish();
				OnEpisodeButton();
			}
		}
	}

	void MoveEpisodeScene()
	{
		// Pushes the episode panel through the scene controller; this is the modal's callback.
		ObjectManager.Instance.sceneCon.onPushPanelEpisode( true );
	}

	/*	ƒ‰ƒ“ƒLƒ“ƒOî•ñŽæ“¾ŠmŽ¯	*/
	void OnGetRankingDataFinished( int userRank, int point, List<RankingInfo> allRanking, List<RankingInfo> friendRanking )
	{
		Utility.DestroyObj( getEventRankingObject );

		eventTypeInfo.user_rank = userRank;
		SetRankingText();

		GameObject bossRanking = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", gameObject );
		ReleaseEventRankingController controller = bossRanking.GetComponent<ReleaseEventRankingController>();
		controller.SetActive( eventInfo, eventType, eventBannerInfo, allRanking, friendRanking, sequencer.OnMoveFriendScene );
	}

	/*	‰æ‘œŽæ“¾ŠmŽÀ	*/
	public override void setImageData( Texture2D img )
	{
		// AREA_BANNER ends the chain, while EVENT_RANK_FRAME may chain to the gacha tutorial
		// button; each final step resets the state to NONE.
		switch( imageLoadState ) {
		case ImageLoadState.AREA_BANNER:
			textureRoom.mainTexture = img;
			textureRoom.MakePixelPerfect();
			imageLoadState = ImageLoadState.NONE;
			break;
		case ImageLoadState.EVENT_RANK_FRAME:
			textureEventRankFrame.mainTexture = img;
			textureEventRankFrame.MakePixelPerfect();
			if( textureGachaTutorialButtton != null ){
				imageLoadState = ImageLoadState.GACHA_TUTORIAL_BUTTON;
				getImageData( eventBannerInfo.GetFilePath(), "gacha_tutorial_button.png", eventBannerInfo.version_id );
			}else{
				imageLoadState = ImageLoadState.NONE;
			}
			break;
		case ImageLoadState.GACHA_TUTORIAL_BUTTON:
			textureGachaTutorialButtton.mainTexture = img;
			textureGachaTutorialButtton.MakePixelPerfect();
			imageLoadState = ImageLoadState.NONE;
			break;
		}
	}

	void OnEpisodeButton()
	{
		Episode episode = null;
		EventAreaInfo areaInfo = null;
		int areaId = sequencer.selectAreaId;
		if( eventTypeInfo.areaList.ContainsKey( areaId ) ){
			areaInfo = eventTypeInfo.areaList[areaId];
			episode = areaInfo.areaEpisode;
		}
		
		// Nothing happens if the area is missing or has no episode; an area that is not cleared
		// gets an OK popup instead of the modal.
		if( episode != null && areaInfo != null ){
			if( areaInfo.isClear == true ){
				GameObject episodePrefab = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventEpisodeModal", gameObject);
				EventEpisodeModal script = episodePrefab.GetComponent<EventEpisodeModal>();
				// The modal gets the event name, the episode, MoveEpisodeScene as its callback and
				// null for the last argument.
				script.SetActive( eventInfo.event_name, episode, MoveEpisodeScene, null );
			}else{
				popOKWindow( "このエリアをクリアすると、エピソードが解放されます。" );
			}
		}
	}

	// ƒ{ƒX¢ŠEƒ‰ƒ“ƒLƒ“ƒO
	void OnBossAppearRankingButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false ){
			// A fresh GameObject hosts the request component and is kept so that
			// OnGetRankingDataFinished can destroy it.
			getEventRankingObject = new GameObject();
			GetEventRanking getEventRanking = getEventRankingObject.AddComponent<GetEventRanking>();
			getEventRanking.GetEventTotalRanking( eventInfo.event_id, (int)eventType, OnGetRankingDataFinished );
		}
	}

	// ‹‹ü
	void OnRankingRewardButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false ){
			GameObject rewardPanelPrefab = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardPanelModal", gameObject);
			ReleaseEventRewardModalController controller = rewardPanelPrefab.GetComponent<ReleaseEventRewardModalController>();
			// The reward modal opens on its ranking tab.
			controller.SetActive( (int)ReleaseEventRewardModalController.RewardTabType.RANKING, eventInfo, eventBannerInfo.version_id );	// ƒ‰ƒ“ƒLƒ“ƒO
		}
	}

	// ƒKƒ`ƒƒ’èÝ
	void OnOpenGachaGiftButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false ){
			GameObject prefabModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/", ReleaseEventGachaTutorial.PREFAB_NAME, gameObject );
			ReleaseEventGachaTutorial tutorial = prefabModal.GetComponent<ReleaseEventGachaTutorial>();
			// OnGachaTutorialFinished is passed as the tutorial's completion callback.
			tutorial.SetActive( OnGachaTutorialFinished, eventInfo, eventBannerInfo, eventType );
		}

	}

	void OnGachaTutorialFinished()
	{
	}


}
