/*
 * Builds the stage selection page for the area stored on the sequencer. Normal areas load their
 * area banner, show the episode button and open the episode automatically the first time a cleared
 * area is shown. The open_type 2 area instead shows rank, score and next reward and loads a rank
 * frame. Stage buttons are created for stages visible at the server-adjusted time, and the ranking
 * and reward buttons open modals over the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event04_StageSelect : ReleaseEventStageSelect
{
	private enum ImageLoadState
	{
		NONE               ,
		AREA_BANNER        ,
		EVENT_RANK_FRAME   ,
	}
	public const string PREFAB_NAME = "Event04_StageSelect";

	private const string LOOK_AREA_CLEAR_EPISODE_KEY = "LookAreaEpisode";


	/// <summary>
	/// Records which texture the pending image is for; each SetActive path starts at most one image
	/// request.
	/// </summary>
	private ImageLoadState imageLoadState = ImageLoadState.NONE;
	
	public UITexture textureRoom;
	public GameObject objectExtraArea;
	public UIButton buttonEpisode;
	
	public UILabel labelUserScore;
	public UILabel labelUserRank;
	
	public ItemIcon itemIcon;
	public GameObject objectItemCountSign;
	public UILabel labelItemCount;
	public UILabel labelNextPoint;
	public UILabel labelItemName;
	
	/// <summary>
	/// Copied from the sequencer in SetActive and used for every area lookup on this page.
	/// </summary>
	private int selectAreaId;
	private GameObject getEventRankingObj = null;

	public override void SetActive( PageSequencerBase in_pageSequencer )
	{
		base.SetActive( in_pageSequencer );

		bool isExtra = false;
		selectAreaId = sequencer.selectAreaId;

		// An unknown id leaves the extra object untouched and disables the episode button; isExtra
		// stays false, so the area banner is still requested.
		if( eventTypeInfo.areaList.ContainsKey( selectAreaId ) )
		{
			EventAreaInfo info = eventTypeInfo.areaList[selectAreaId];
			isExtra = info.open_type == 2;
			
			objectExtraArea.SetActive( isExtra );
			buttonEpisode.gameObject.SetActive( !isExtra );
			if( info.isClear && isExtra == false )
			{
				// The key is per event and area, e.g. event 12 and area 3 give
				// LookAreaEpisode_12_3; the episode opens automatically only while that key is not
				// 1, then the key is saved as 1 so later visits skip it.
				string playerPrefsKey = LOOK_AREA_CLEAR_EPISODE_KEY;
				playerPrefsKey += "_" + eventInfo.event_id.ToString();
				playerPrefsKey += "_" + selectAreaId.ToString();
				bool isMovieFinished = true;
				if( PlayerPrefs.HasKey( playerPrefsKey ) && PlayerPrefs.GetInt( playerPrefsKey ) == 1 )
				{
					isMovieFinished = false;
				}
				if( isMovieFinished )
				{
					OnEpisodeButton();
					PlayerPrefs.SetInt( playerPrefsKey , 1 );
					PlayerPrefs.Save();
				}
			}
		}
		else
		{
			buttonEpisode.isEnabled = false;
		}

		// The rank frame is requested only if textureEventRankFrame is set; otherwise no image is
		// loaded.
		if( isExtra )
		{
			SetUserRank();
			SetNextReward();
			
			if( textureEventRankFrame != null )
			{
				imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
				getImageData( eventBannerInfo.GetFilePath()  , "event_rank_frame_large.png" , eventBannerInfo.version_id );
			}
		}
		else
		{
			imageLoadState = ImageLoadState.AREA_BANNER;
			string areaBannerImageName = "area_banner_" + selectAreaId.ToString() + ".png";
			getImageData( eventBannerInfo.GetFilePath()  , areaBannerImageName , eventBannerInfo.version_id );
		}
	}

	public override void setImageData ( Texture2D img )
	{
		// The state set in SetActive picks the target texture; in NONE the image is dropped.
		switch( imageLoadState )
		{
			case ImageLoadState.AREA_BANNER:
				textureRoom.mainTexture = img;
				textureRoom.MakePixelPerfect();
				break;
			case ImageLoadState.EVENT_RANK_FRAME:
				textureEventRankFrame.mainTexture = img;
				textureEventRankFrame.MakePixelPerfect();
				break;
		}
	}

	#region セットボタン生成

	protected override void CreateStageObjects()
	{
		// Local time shifted by the stored server difference, so stage visibility follows server
		// time.
		System.DateTime now = System.DateTime.Now.Add( UserData.seaver_date_diff );

		int buttonIndex = 0;
		EventAreaInfo areaInfo = eventTypeInfo.areaList[selectAreaId];
		foreach( var stageInfo in areaInfo.eventStageList )
		{
			// buttonIndex counts only the stages that pass both checks, so the shown buttons are
			// numbered 0, 1, 2 without gaps.
			if( stageInfo.Value.StageOnDisplay( now ) && CheckStageData( stageInfo.Value ) )
			{
				GameObject eventStageObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/" , "EventQuestButton" , parentStage );
				EventQuestButton item = eventStageObject.GetComponent<EventQuestButton>();
				item.SetActive( this , eventInfo  , buttonIndex , jacketAtlas , eventType, stageInfo.Value , areaInfo );
				buttonIndex++;
			}
		}
		// The grid is repositioned only after all buttons exist.
		StartCoroutine( GridReposition() );
	}

	#endregion

	#region エリアエピソード

	private void SetUserRank()
	{
		// If either rank or score is zero or below, both labels show dashes.
		if( eventTypeInfo.user_rank <= 0 || eventTypeInfo.user_score <= 0 )
		{
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
		}
		else
		{
			labelUserRank.text = eventTypeInfo.user_rank.ToString();
			labelUserScore.text = eventTypeInfo.user_score.ToString();
		}
	}

	private void SetNextReward()
	{
		EventRewardInfo currentReward = null;
		if( eventTypeInfo.pointRewardList !=null && eventTypeInfo.pointRewardList.Count > 0 )
		{
			currentReward = eventTypeInfo.getNextPointGift();
		}
		// Item type 10 shows the count sign, and the next point label uses NGUI colour tags to
		// highlight the number.
		if( currentReward != null )
		{
			itemIcon.SetActive( currentReward.item_type , currentReward.item_id , currentReward.item_id , currentReward.item_name );
			bool isCard = currentReward.item_type == 10;
			objectItemCountSign.SetActive( isCard );
			labelItemName.text = currentReward.item_name;
			
			labelItemCount.text = currentReward.item_count.ToString();
			labelNextPoint.text = string.Format("あと[FF0000]{0}[333333]pt獲得で報酬ゲット！" , eventTypeInfo.next_reward_point );
		}
	}

	#endregion
	
	#region エピソード


	private void MoveEpisodeScene()
	{
		ObjectManager.Instance.sceneCon.onPushPanelEpisode( true );
	}
	
	private void OnEpisodeButton()
	{
		Episode episodeData = null;
		EventAreaInfo currentArea = null;
		// Looks the area up by selectAreaId; SetActive calls this only for cleared areas.
		if( eventTypeInfo.areaList.ContainsKey( selectAreaId ) )
		{
			currentArea = eventTypeInfo.areaList[selectAreaId];
			episodeData = currentArea.areaEpisode;
		}
		
		if( episodeData != null && currentArea != null )
		{
			if( currentArea.isClear == true)
			{
				GameObject episodeModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/" , "EventEpisodeModal" , gameObject );
				EventEpisodeModal episodeModalCtrl = episodeModal.GetComponent<EventEpisodeModal>();
				episodeModalCtrl.SetActive( eventInfo.event_name , episodeData , MoveEpisodeScene );
			}
			else
			{
				popOKWindow( "このエリアのすべてのステージクリアすると、\nエピソードが解放されます。" );
			}
		}
	}

	#endregion

	#region ランキング

	private void OnRankingButton()
	{
		// Unless a modal is showing, a bare GameObject holds the ranking request and serves as the
		// loading marker until the result arrives.
		if( ObjectManager.Instance.sceneCon.modalApearing == false )
		{
			//ローディング作る
			getEventRankingObj = new GameObject();
			GetEventRanking totalRanking = getEventRankingObj.AddComponent<GetEventRanking>();
			totalRanking.GetEventTotalRanking( eventInfo.event_id , (int)eventType , OnGetRankingDataFinished );
		}
	}
	
	
	//ランキング情報取得
	private void OnGetRankingDataFinished( int userRank , int point, List<RankingInfo> allRanking , List<RankingInfo> friendRanking )
	{
		//ローディング削除
		Utility.DestroyObj(getEventRankingObj);
		
		//ランク更新
		eventTypeInfo.user_rank = userRank;
		// The fetched rank is stored and shown before the ranking modal opens.
		labelUserRank.text = userRank.ToString();
		
		//ランキングモーダル生成
		GameObject rankingModalObj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/" , "RankingModal" , gameObject );
		ReleaseEventRankingController rankingCtrl = rankingModalObj.GetComponent<ReleaseEventRankingController>();
		
		rankingCtrl.SetActive( eventInfo , eventType , eventBannerInfo , allRanking , friendRanking , eventReceiver.OnMoveFriendScene );
	}
	private void OnRankingRewardButton()
	{
		// Opens the reward modal on its ranking tab; the point button below does the same on the
		// point tab.
		if( ObjectManager.Instance.sceneCon.modalApearing == false )
		{
			GameObject eventRewardModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/" , "RewardPanelModal" , gameObject );
			ReleaseEventRewardModalController modal = eventRewardModal.GetComponent<ReleaseEventRewardModalController>();
			modal.SetActive( (int)(ReleaseEventRewardModalController.RewardTabType.RANKING), eventInfo , eventBannerInfo.version_id );
		}
	}

	private void OnPointRewardButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false )
		{
			GameObject eventRewardModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/" , "RewardPanelModal" , gameObject );
			ReleaseEventRewardModalController modal = eventRewardModal.GetComponent<ReleaseEventRewardModalController>();
			modal.SetActive( (int)(ReleaseEventRewardModalController.RewardTabType.POINT), eventInfo , eventBannerInfo.version_id );
		}
	}

	#endregion
}
