/*
 * Builds an event selection page from the event data held by the page sequencer. SetActive copies
 * that data, tints the background, adds a gacha banner when the event's gacha is open, fills the
 * rank and score labels and starts loading the rank frame image. Images arrive one at a time
 * through setImageData, and imageLoadState records which texture the next image belongs to, so the
 * second request is only issued after the first image has been received. The ranking, reward and
 * gacha tutorial handlers open their modals only while no other modal is appearing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event07_SelectPageBase : ReleaseEventTypePageBase {
	protected enum ImageLoadState {
		NONE,
		EVENT_RANK_FRAME,
		GACHA_TUTORIAL_BUTTON
	}
	/// <summary>
	/// Tells the next setImageData call which texture its image belongs to, so it must be set
	/// before each getImageData call.
	/// </summary>
	protected ImageLoadState imageLoadState;
	public UITexture textureEventRankFrame;
	public UITexture textureGachaTutorialButtton;
	public UISprite spriteBackground;
	public GameObject objectParentSelectList;
	public GameObject objectParentGachaBanner;
	public UILabel labelUserRank;
	public UILabel labelUserPoint;

	protected EventTypeInfo.EVENT_TYPE eventType;
	protected EventInfo eventInfo;
	protected EventTypeInfo eventTypeInfo;
	protected EventBannerInfo eventBannerInfo;
	/// <summary>
	/// Temporary object that carries the GetEventRanking component while a ranking request runs;
	/// the result callback destroys it.
	/// </summary>
	GameObject getEventRankingObject;

	public override void SetActive (PageSequencerBase in_pageSequencer)
	{
		base.SetActive (in_pageSequencer);
		// These four values are cached from the sequencer, so the sequencer must have them filled
		// before SetActive runs; the code below uses eventBannerInfo, eventInfo and eventTypeInfo
		// directly.
		eventInfo = sequencer.eventInfo;
		eventType = sequencer.eventType;
		eventTypeInfo = sequencer.eventTypeInfo;
		eventBannerInfo = sequencer.eventBannerInfo;

		if( spriteBackground != null ){
			spriteBackground.color = eventBannerInfo.GetEventTypeBgStageColor( (int)eventType );
		}

		// The banner is only built when the event's gacha id has an entry in the gacha dictionary
		// and that gacha reports itself open.
		if( eventInfo.eventGachaData.ContainsKey( eventInfo.event_gacha_id ) == true ){
			EventGachaData data = eventInfo.eventGachaData[eventInfo.event_gacha_id];
			if( data.IsOpenGacha() == true ){
				GameObject gachaObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventGachaBanner", objectParentGachaBanner);
				CreateEventGachaBanner gachaBanner = gachaObject.GetComponent<CreateEventGachaBanner>();
				gachaBanner.SetActive( 0, eventBannerInfo, () => OnGachaButton() );
			}
		}

		SetRankingText();

		if( textureEventRankFrame != null ){
			// The state is set before the request so that the returning image is routed to the
			// rank frame texture.
			imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
			getImageData( eventBannerInfo.GetFilePath(), "event_rank_frame_middle.png", eventBannerInfo.version_id );
		}
	}

	protected void SetRankingText()
	{
		// Numbers are shown only when both rank and score are positive, e.g. rank 12 with score 0
		// still shows dashes in both labels.
		if( eventTypeInfo.user_rank>0 && eventTypeInfo.user_score>0 ){
			labelUserRank.text = eventTypeInfo.user_rank.ToString();
			labelUserPoint.text = eventTypeInfo.user_score.ToString();
		}
		else{
			labelUserRank.text = "-----";	
			labelUserPoint.text = "-----";
		}
	}

	/*	ƒ‰ƒ“ƒLƒ“ƒOî•ñŽæ“¾ŠmŽ¯	*/
	void OnGetRankingDataFinished( int userRank, int point, List<RankingInfo> allRanking, List<RankingInfo> friendRanking )
	{
		// Result callback of GetEventTotalRanking: it removes the helper object, stores the rank,
		// refreshes the labels and opens the ranking modal with the overall and friend lists.
		Utility.DestroyObj( getEventRankingObject );

		// Only the rank is stored, so the score label keeps showing the existing user_score.
		eventTypeInfo.user_rank = userRank;
		SetRankingText();

		GameObject bossRanking = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", gameObject );
		ReleaseEventRankingController controller = bossRanking.GetComponent<ReleaseEventRankingController>();
		controller.SetActive( eventInfo, eventType, eventBannerInfo, allRanking, friendRanking, sequencer.OnMoveFriendScene );
	}

	/*	‰æ‘œŽæ“¾ŠmŽÀ	*/
	public override void setImageData( Texture2D img )
	{
		// Chains the image loads: once the rank frame arrives, the gacha tutorial button image is
		// requested if that texture exists, and otherwise the state ends at NONE.
		switch( imageLoadState ) {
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
			break;
		}
	}

	// êŠˆ
	void OnGachaButton()
	{
		// Opens the gacha page for this event type; this is also the tap callback given to the
		// gacha banner.
		sequencer.OnMoveGachaPage(eventType, 0);
	}

	// ƒ{ƒX¢ŠEƒ‰ƒ“ƒLƒ“ƒO
	void OnBossAppearRankingButton()
	{
		// A tap while a modal is appearing does nothing.
		if( ObjectManager.Instance.sceneCon.modalApearing == false ){
			// A fresh GameObject hosts the request component and is kept in getEventRankingObject
			// so that the callback can destroy it.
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
