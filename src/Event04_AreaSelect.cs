/*
 * Builds the area selection page: SetActive copies event data from the sequencer, shows the next
 * point reward, turns the area dictionary into an ordered list and spawns a slider opened on a
 * chosen page. Update, OnEpisodeButton and SelectAreaEffect read the slider's current page index
 * and use it to find the matching area, so the list and the slider must keep the same order.
 * Choosing an area stores its id on the sequencer and moves the page controller to stage
 * selection, while the ranking, reward and episode buttons open modals over this page.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event04_AreaSelect : ReleaseEventTypePageBase , IFloorEventAreaSlider
{
	public const string PREFAB_NAME = "Event04_AreaSelect";
	
	public UITexture textureEventRewardFrame;
	public UILabel labelCurrentPoint;
	public UILabel labelNextPoint;
	public UILabel labelItemCount;
	public UILabel labelCardCount;
	public GameObject labelItemCountIcon;
	public ItemIcon itemIcon;
	public UIButton buttonEpisode;

	protected FloorEventAreaSlider slider;
	/// <summary>
	/// Last slider index seen by Update; SetActive seeds it with 999 so the first Update always
	/// sees a change and applies the episode button state.
	/// </summary>
	protected int prevSliderActiveIndex;

	/// <summary>
	/// Areas in the enumeration order of eventTypeInfo.areaList; index i here matches slider page i
	/// because the slider receives this list as an array.
	/// </summary>
	protected List<EventAreaInfo> eventAreaInfoList;

	protected EventTypeInfo.EVENT_TYPE eventType;
	protected EventInfo eventInfo;
	protected EventTypeInfo eventTypeInfo;
	protected EventBannerInfo eventBannerInfo;

	/// <summary>
	/// Holder for the ranking request, created in OnRankingButton and destroyed when GetRankingData
	/// receives the result.
	/// </summary>
	private GameObject getEventRankingObj = null;

	#region 演出

	protected virtual void CreateAreaSlider()
	{
		// With a stored area id, the start page is that id's index in the list; otherwise it is
		// the last open area with open_type 2, e.g. open_type values 1, 1, 2 with the third open
		// give page 2, and 0 if none qualifies.
		int initPageId = 0;
		if( sequencer.selectAreaId > 0 )
		{
			for( int areaIndex = 0 ; areaIndex < eventAreaInfoList.Count ; ++areaIndex )
			{
				if( eventAreaInfoList[areaIndex].event_area_id == sequencer.selectAreaId )
				{
					break;
				}
				initPageId++;
			}
		}
		else
		{
			for( int areaIndex = 0 ; areaIndex < eventAreaInfoList.Count ; ++areaIndex )
			{
				if( eventAreaInfoList[areaIndex].open_type == 2 && eventAreaInfoList[areaIndex].isOpen == true )
				{
					initPageId = areaIndex;
				}
			}
		}
		// Clears the stored selection so that a later rebuild without a new choice falls back to
		// the open_type 2 search.
		sequencer.selectAreaId = -1;
		GameObject sliderObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_AreaSlider" , gameObject );
		slider = sliderObject.GetComponent<FloorEventAreaSlider>();
		slider.SetActive( this , eventTypeInfo.event_mode_id , eventAreaInfoList.ToArray() , eventBannerInfo , initPageId );
	}

	/// <summary>
	/// Called by the page controller before it enters stage selection; it plays the door animation
	/// on the active area and requires the slider to be an Event04_AreaSlider.
	/// </summary>
	public void SelectAreaEffect()
	{
		(slider as Event04_AreaSlider).OpenAreaDoor();
	}

	#endregion

	#region 表示系

	public void DisplayNextReward()
	{
		EventRewardInfo currentReward = null;
		if( eventTypeInfo.pointRewardList != null && eventTypeInfo.pointRewardList.Count > 0 )
		{
			currentReward = eventTypeInfo.getNextPointGift();
		}
		if( currentReward != null )
		{
			itemIcon.SetActive( currentReward.item_type , currentReward.item_id , currentReward.item_id , currentReward.item_name );
			// Item type 10 uses the card count label with its icon; any other type uses the plain
			// item count label.
			bool isCard = currentReward.item_type == 10;
			labelItemCountIcon.SetActive( isCard );
			if( isCard )
			{
				labelCardCount.gameObject.SetActive( true );
				labelCardCount.text = currentReward.item_count.ToString();
			}
			else
			{
				labelItemCount.gameObject.SetActive( true );
				labelItemCount.text = currentReward.item_count.ToString();
			}
			labelCurrentPoint.text = eventTypeInfo.user_score.ToString() + "PT";
			labelNextPoint.text = eventTypeInfo.next_reward_point.ToString();
		}
	}

	#endregion

	#region ランキング

	//ランキング情報取得
	private void GetRankingData( int userRank , int point, List<RankingInfo> allRanking , List<RankingInfo> friendRanking )
	{
		// The receiver is read first so its friend-scene callback can be handed to the ranking
		// modal; the loading holder is removed and the fetched rank stored before the modal is
		// built.
		IReleaseEventTypePageMessage messenger = sequencer.eventReceiver;
		//ローディング削除
		Utility.DestroyObj(getEventRankingObj);
		
		//ランク更新
		eventTypeInfo.user_rank = userRank;
		//ランキングモーダル生成
		GameObject rankingModalObj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/" , "RankingModal" , gameObject );
		ReleaseEventRankingController rankingCtrl = rankingModalObj.GetComponent<ReleaseEventRankingController>();

		rankingCtrl.SetActive( eventInfo , eventType , eventBannerInfo , allRanking , friendRanking, messenger.OnMoveFriendScene);
	}

	#endregion
	
	#region エピソード

	private void MoveEpisodeScene( )
	{
		ObjectManager.Instance.sceneCon.onPushPanelEpisode( true );
	}
	#endregion

	#region 通信後処理

	public override void setImageData ( Texture2D img )
	{
		textureEventRewardFrame.mainTexture = img;
		textureEventRewardFrame.MakePixelPerfect();
	}

	#endregion

	#region ボタン系

	public virtual void OnAreaSelectButton( int in_eventAreaId )
	{
		// Ignored while sequencer.IsAreaSelected() reports true; the id must be stored before
		// NextSequence because the stage sequence looks the area up by selectAreaId.
		if( sequencer.IsAreaSelected() == false )
		{
			sequencer.selectAreaId = in_eventAreaId;
			pageSequencer.NextSequence( (int)Event04_PageController.PageType.SELECT_STAGE );
		}
	}

	private void OnRankingButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false )
		{
			//ローディング作る
			getEventRankingObj = new GameObject();
			GetEventRanking totalRanking = getEventRankingObj.AddComponent<GetEventRanking>();
			totalRanking.GetEventTotalRanking( eventInfo.event_id , (int)eventType , GetRankingData );
		}
	}
	
	private void OnEpisodeButton()
	{
		Episode episodeData = null;
		EventAreaInfo currentArea = null;
		// The slider index is used directly as a list index; an index past the end leaves both
		// values null and the button does nothing.
		int index = slider.GetSliderActiveIndex();
		if( eventAreaInfoList != null && index < eventAreaInfoList.Count )
		{
			currentArea = eventAreaInfoList[index];
			episodeData = currentArea.areaEpisode;
		}

		if( episodeData != null && currentArea != null )
		{
			if( currentArea.isClear == true)
			{
				GameObject episodeModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/" , "EventEpisodeModal" , gameObject );
				EventEpisodeModal episodeModalCtrl = episodeModal.GetComponent<EventEpisodeModal>();
				episodeModalCtrl.SetActive( sequencer.eventInfo.event_name , episodeData , MoveEpisodeScene );
			}
			else
			{
				popOKWindow( "このエリアのすべてのステージクリアすると、\nエピソードが解放されます。" );
			}
		}
	}
	
	private void OnRewardButton()
	{
		if( ObjectManager.Instance.sceneCon.modalApearing == false )
		{
			GameObject eventRewardModal = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/" , "RewardPanelModal" , gameObject );
			ReleaseEventRewardModalController modal = eventRewardModal.GetComponent<ReleaseEventRewardModalController>();
			modal.SetActive( (int)(ReleaseEventRewardModalController.RewardTabType.POINT), sequencer.eventInfo , sequencer.eventBannerInfo.version_id );
		}
	}

	#endregion

	private void Update()
	{
		// Reacts only when the page changes, enabling the episode button for every area except
		// open_type 2.
		if( slider != null )
		{
			var sliderindex = slider.GetSliderActiveIndex();
			if( sliderindex != prevSliderActiveIndex )
			{
				EventAreaInfo eventAreaInfo = null;
				if( eventAreaInfoList != null && sliderindex < eventAreaInfoList.Count )
				{
					eventAreaInfo = eventAreaInfoList[sliderindex];
				}
				if( eventAreaInfo != null )
				{
					buttonEpisode.isEnabled = eventAreaInfo.open_type != 2;
				}
			}
			prevSliderActiveIndex = sliderindex;
		}
	}

	public override void SetActive(PageSequencerBase in_pageSequencer)
	{
		base.SetActive( in_pageSequencer );
		prevSliderActiveIndex = 999;

		buttonEpisode.defaultColor = Color.white;
		eventType = sequencer.eventType;
		eventInfo = sequencer.eventInfo;
		eventBannerInfo = sequencer.eventBannerInfo;
		eventTypeInfo = sequencer.eventTypeInfo;
		DisplayNextReward();

		eventAreaInfoList = new List<EventAreaInfo>();
		foreach( var pair in eventTypeInfo.areaList )
		{
			eventAreaInfoList.Add( pair.Value );
		}
		CreateAreaSlider();

		// The reward frame is optional; when it is present, its image arrives later through
		// setImageData.
		if( textureEventRewardFrame != null )
		{
			getImageData( eventBannerInfo.GetFilePath()  , "event_reward_frame.png" , eventBannerInfo.version_id );
		}
	}
}
