/*
 * Shows the event points earned on a result screen and the reward they lead to. For a special
 * challenge, setActive hides the ranking and reward objects and fills the labels at once.
 * Otherwise it requests the event bonus list, and that request's success callback collects the
 * point-threshold gifts before SetLabels runs. SetLabels fills the point and rank labels, may
 * start a chained load of two frame images, and starts the Display coroutine. Display waits for
 * the inherited isMoveEnd flag, then shows either the reward just won or the next reward still to
 * reach, and sets isDispEnd to true at its end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ポイント獲得のアイテムを表示（イベント）
/// </summary>
public class ResultItemPointEvent : common_Controller 
{
	/// <summary>
	/// Records which frame image the pending load is for, so that the shared setImageData callback
	/// knows which texture to fill.
	/// </summary>
	protected enum ImageLoadState
	{
		NONE = 0,
		NEXT_AREA_FRAME,	// 次回エリア解放フレーム
		NEXT_REWARD_FRAME,	// 次回報酬フレーム
	}
	private const string imagePointToNextArea = "event_area_release_frame.png";
	private const string imagePointToNextReward = "event_reward_frame.png";
	
	private const string EVENT023_RESOURCES_PATH = "Event023/";

	// クリア回数とコンボ数と難易度
	public UILabel labelClearPoint;
	public UILabel labelEvalPoint;
	public UILabel labelFullcomboPoint;
	public UILabel labelDifficultyPoint;
	public UILabel labelPlayPoint;

	public GameObject parentGetItem;
	public GameObject objectGetItem;
	public GameObject objectGetCard;
	public UILabel labelGetItemCount;

	public GameObject objectGetItemBg;
	public GameObject objectGetRewardText;
	public GameObject objectGetItemText;
	public GameObject objectGetItemStarEffect;
	public UILabel labelGetRewardText;

	public string stringRewardMedal;
	public string stringRewardSoundoll;
	public string stringRewardFumen;
	public string stringRewardFriendPoint;
	public string stringRewardCard;

    public GameObject objectNextReward;
	public UILabel labelNextRewardItemName;
	public UILabel labelNextRewardNeedPoint;

	public UILabel labelSumPoint;
	public UILabel labelCurrentMyRanking;
	public Transform transformEventRanking;

	public AudioClip getItemSE;
	public GetEventRanking getEventRanking = null;
	private ResultEventInfo resultEventInfo;

	// チャレンジ用
	public UILabel nowEventPoint;

	// 次回報酬解放
	public UILabel nextAreaReleasePoint;
	public GameObject objectNextAreaExist;
	public GameObject objectNextAreaNoExist;
	public GameObject objectNextAreaData;
	public GameObject objectNextRewardData;

	// エナメルケース
	public GameObject objectItemWrap;
	public GameObject objectNum;
	public GameObject objectCount;

	private bool otoGameStartFlg = false;

	public bool isDispEnd {get; protected set;}

	// ランキング
	public GameObject rankingItemObject;
	public GameObject rewardItemObject;

	public void setActive(ResultInfo in_resultInfo, bool isSpChallenge)
	{
		resultEventInfo = in_resultInfo as ResultEventInfo;
		// Both objects are active only outside a special challenge.
		rankingItemObject.SetActive(!isSpChallenge);
		rewardItemObject.SetActive(!isSpChallenge);

		// This path skips the bonus-list request, so this class adds no gifts to pointGiftList
		// here.
		if( isSpChallenge )
		{
			SetLabels();
			// Set at once on this path, and Display, started inside SetLabels, sets it true again
			// when it ends.
			isDispEnd = true;
			return;
		}

		GetBonusList();
	}

	private void GetBonusList()
	{
		ConnectContainer con = new ConnectContainer();
		con.url = "https://api.game-host.example/1/Event/bonusList";
		con.key_value.Add("event_id", SelectStageData.event_id);
		// The parsed JSON goes to SetBonusList on success, and MissedGetJson runs on failure.
		con.SuccessedCallBack = SetBonusList;
		con.MissedCallBack = MissedGetJson;

		getJsonMasterData (103, con);
	}

	/// <summary>
	/// Keeps event_gift entries whose event_type is 2, 4, 6 or 9 and that have a gift_list, and
	/// from those only gifts with bonusType 2. These are appended in server order for
	/// getNextEventPointGift. A missing event_type counts as 0 and is skipped.
	/// </summary>
	private void SetBonusList(object i_json)
	{
		Dictionary<string, object> data = i_json as Dictionary<string, object>;

		if(data.ContainsKey("event_gift"))
		{
			List<object> event_gifts = data["event_gift"] as List<object>;
			// event_gift_listより、ポイントのイベントタイプを特定して情報取る
			foreach(Dictionary<string, object> evGift in event_gifts)
			{
				int eventType = 0;
				if(evGift.ContainsKey("event_type"))
				{
					eventType = Utility.changeIntItem(evGift["event_type"]);
				}

				// ミッションとDPを追加
				bool isEvGift = false;
				isEvGift |= eventType == 2;
				isEvGift |= eventType == 4;
				isEvGift |= eventType == 6;
				isEvGift |= eventType == 9;
				if(evGift.ContainsKey("gift_list") && isEvGift)
				{
					List<object> giftList = evGift["gift_list"] as List<object>;
					foreach(Dictionary<string, object> item in giftList)
					{
						EventGift eventGift = new EventGift(item);
						if(eventGift.bonusType == 2)
						{
							resultEventInfo.pointGiftList.Add(eventGift);
						}
					}
				}
			}
		}

		// Runs even when event_gift is absent, so the labels and Display still start.
		SetDisplay();
	}

	private void MissedGetJson( object i_json )
	{
			checkReTry(0, 0);
	}

	/// <summary>
	/// 結果の表示
	/// </summary>
	private void SetDisplay()
	{
		SetLabels();

		// Clearing the flag after SetLabels has already started Display is fine. Every path
		// through Display yields at least once before it sets isDispEnd to true.
		isDispEnd = false;

	}

	private void SetLabels()
	{
		StageInfoBase selectStage = resultEventInfo.selectStage;

		// アイテム数
		ScoreItems items = resultEventInfo.scoreItems;
		// The four breakdown labels are filled only when scoreItems exists.
		if ( items != null )
		{
			labelClearPoint.text = items.clearPoint.ToString();
			labelEvalPoint.text = items.rankPoint.ToString();
			labelFullcomboPoint.text = items.comboPoint.ToString();
			labelDifficultyPoint.text = items.difficultyPoint.ToString();
		}

		labelPlayPoint.text = resultEventInfo.scoreItems.playScpre.ToString();
		labelSumPoint.text = resultEventInfo.eventData.userScore.ToString();
		if( nowEventPoint != null )
		{
			nowEventPoint.text = resultEventInfo.eventData.userScore.ToString();
		}

		// Same rule as for the total: a dash is shown unless both score and rank are positive.
		if( resultEventInfo.eventData.userScore > 0 && resultEventInfo.eventData.userRank > 0 )
		{
			labelCurrentMyRanking.text = resultEventInfo.eventData.userRank.ToString();

		}
		else
		{
			labelCurrentMyRanking.text = "-";
		}

		// 次回報酬解放
		if( texturePointToNextArea != null && texturePointToNextReward != null )
		{
			//	次回エリア解放フレーム
			GetImageStart( ImageLoadState.NEXT_AREA_FRAME );

			// This block runs only when both frame textures are assigned. A next_area_point of 0
			// shows objectNextAreaNoExist instead of the point count.
			int na = items.next_area_point;
			if( na != 0 )
			{
				nextAreaReleasePoint.text = na.ToString();
			}
			else
			{
				objectNextAreaExist.SetActive( false );
				objectNextAreaNoExist.SetActive( true );
			}

			// ポイント獲得
			if( resultEventInfo.isClear == true && resultEventInfo.getPointGift != null )
			{
				// A gift was just won, so both the next-area panel and the next-reward panel are
				// hidden.
				objectNextAreaData.SetActive( false );
				objectNextRewardData.SetActive( false );
			}
		}

		StartCoroutine( "Display" );
	}
	
	// 次回報酬枠画像用
	protected ImageLoadState imageLoadState;
	public UITexture texturePointToNextArea;
	public UITexture texturePointToNextReward;
	
	protected void GetImageStart( ImageLoadState in_state )
	{
		// The state must be stored before getImageData, because setImageData reads it to route the
		// texture. The reward frame is requested only from the area frame's callback, so the two
		// loads run one after the other. NONE requests nothing.
		imageLoadState = in_state;
		string imgName = string.Empty;
		switch( imageLoadState )
		{
			case ImageLoadState.NEXT_AREA_FRAME:
				imgName = imagePointToNextArea;
				// Both frames come from the same folder and differ only in file name.
				getImageData( "Images/Event/" +  EVENT023_RESOURCES_PATH, imgName );
				break;
				
			case ImageLoadState.NEXT_REWARD_FRAME:
				imgName = imagePointToNextReward;
				getImageData( "Images/Event/" +  EVENT023_RESOURCES_PATH, imgName );
				break;
		}
	}

	public override void setImageData(Texture2D img)
	{
		// Fills the texture that matches the state set by GetImageStart. The area frame's arrival
		// starts the reward-frame load, and a NONE state ignores the image.
		switch( imageLoadState )
		{
			case ImageLoadState.NEXT_AREA_FRAME:
				texturePointToNextArea.mainTexture = img;
				texturePointToNextArea.MakePixelPerfect();
				
				//	次回報酬フレーム
				GetImageStart( ImageLoadState.NEXT_REWARD_FRAME );
				break;

			case ImageLoadState.NEXT_REWARD_FRAME:
				texturePointToNextReward.mainTexture = img;
				texturePointToNextReward.MakePixelPerfect();
				break;
		}
    }

	/// <summary>
	/// 結果の表示中処理
	/// </summary>
	/// <returns></returns>
	private System.Collections.IEnumerator Display()
	{
		while( isMoveEnd == false ) yield return null;

		// The won-reward sequence needs both a clear and a gift from the server, and otherwise the
		// next unreached threshold is shown.
		if( resultEventInfo.isClear == true && resultEventInfo.getPointGift != null )
		{
			yield return new WaitForSeconds( 0.3f );

			objectGetItemBg.SetActive( true );
			yield return new WaitForSeconds( 0.5f );

			// エナメルケース
			if( SelectStageData.event_type == 9 )
			{
				// For event_type 9 the item wrap is moved to (430, 60) and scaled by 1.8, and the
				// unit and count labels are placed beside it.
				objectItemWrap.transform.localPosition = new Vector3(430f, 60f, 0f);
				objectItemWrap.transform.localScale = new Vector3(1.8f, 1.8f, 0f);

				//「枚」を横に
				objectNum.transform.localPosition = new Vector3(10f, -33f, -2f);

				//枚数を横に
				objectCount.transform.localPosition = new Vector3(45f, -38f, -2f);
			}

			// The count label is written before parentGetItem becomes visible, so it never shows a
			// stale value.
			labelGetItemCount.text = resultEventInfo.getPointGift.itemCount.ToString();
			parentGetItem.SetActive( true );

			setRewardImage( resultEventInfo.getPointGift );
			playSE( getItemSE );

			yield return new WaitForSeconds( 0.5f );

			objectGetRewardText.SetActive( true );
			yield return new WaitForSeconds( 0.1f );
			objectGetItemText.SetActive( true );
			setRewardName( resultEventInfo.getPointGift );

			yield return new WaitForSeconds( 0.1f );

			objectGetItemStarEffect.SetActive( true );

			// エナメルケース
			if( SelectStageData.event_type == 9 )
			{
				// For event_type 9 the points still needed are also written after a win. The
				// next-reward panel itself is not activated here.
				int currentPoint = resultEventInfo.eventData.userScore;
				EventGift nextEventGift = getNextEventPointGift( currentPoint, resultEventInfo.pointGiftList );
				if( nextEventGift != null )
				{
					int nextPoint = ( nextEventGift.variable - currentPoint );
					labelNextRewardNeedPoint.text = nextPoint.ToString();
				}
			}
		}
		else
		{
			// The total event score decides which reward comes next.
			int currentPoint = resultEventInfo.eventData.userScore;
			EventGift nextEventGift = getNextEventPointGift( currentPoint, resultEventInfo.pointGiftList );
			if(nextEventGift != null)
			{
				yield return new WaitForSeconds( 0.3f );

				// Points still missing, so a threshold of 500 with a total of 320 gives 180.
				int nextPoint = ( nextEventGift.variable - currentPoint );
				string strNextReward = "『" + nextEventGift.name + "』";
				labelNextRewardItemName.text = strNextReward;
				labelNextRewardNeedPoint.text = nextPoint.ToString();

				labelGetItemCount.text = nextEventGift.itemCount.ToString();
				parentGetItem.SetActive( true );
				//	報酬が獲得出来るので獲得報酬を表示
				yield return new WaitForSeconds(0.1f);
				setRewardImage( nextEventGift );
				objectNextReward.SetActive( true );
			}
			else
			{
				// 次の報酬が無い場合
				yield return new WaitForSeconds( 0.3f );

				// With no further reward to show, the ranking block moves to y = -120 and keeps
				// its x and z.
				UnityEngine.Vector3 pos = transformEventRanking.localPosition;
				pos.y = -120;
				transformEventRanking.localPosition = pos;


			}
		}

		isDispEnd = true;
	}

	private void setRewardName( EventGift in_eventPointGift )
	{
			// Only item types 4, 5, 1, 13 and 10 set the text, and any other type leaves
			// labelGetRewardText unchanged. Type 10 is formatted with the gift name and the others
			// with the item count.
			switch( in_eventPointGift.itemType )
		{
			case 4:
				//	配布ソウルドール枚数
				labelGetRewardText.text = string.Format( stringRewardSoundoll, in_eventPointGift.itemCount );
				break;

			case 5:
				//	配布メダル
				labelGetRewardText.text = string.Format( stringRewardMedal, in_eventPointGift.itemCount );
				break;

			case 1:
				//	配布譜面
				labelGetRewardText.text = string.Format( stringRewardFumen, in_eventPointGift.itemCount );
				break;

			case 13:
				// 友情ポイント報酬
				labelGetRewardText.text = string.Format( stringRewardFriendPoint, in_eventPointGift.itemCount );
				break;

			case 10:
				//	配布カード名
				labelGetRewardText.text = string.Format( stringRewardCard, in_eventPointGift.name );
				break;
		}
	}

	private void setRewardImage( EventGift in_eventPointGift )
	{
		// Type 10 is drawn as a card from a CardInfo that carries only the gift's itemId, and all
		// other types go through ItemIcon.
		if( in_eventPointGift.itemType == 10)
		{
			BromideMakeCardOne bromideMakeCard = objectGetCard.GetComponent<BromideMakeCardOne>();
			CardInfo cardData = new CardInfo();
			cardData.card_id = in_eventPointGift.itemId;
			objectGetCard.SetActive( true );
			bromideMakeCard.setActive( cardData , 0 , this.gameObject );
		}
		else
		{
			ItemIcon itemIcon = objectGetItem.GetComponent<ItemIcon>();
			itemIcon.SetActive( in_eventPointGift.itemType, in_eventPointGift.itemId, in_eventPointGift.itemCount, in_eventPointGift.name );
			objectGetItem.SetActive( true );
		}
	}

	/// <summary>
	/// Counts the leading gifts whose threshold the current point reaches, and stops at the first
	/// one it does not, so an ascending list yields the lowest unreached reward. With thresholds
	/// 100, 300 and 500, a score of 320 gives the 500 gift. A score of 600 gives index 3, equal to
	/// Count, so null is returned, as it also is for an empty list.
	/// </summary>
	private EventGift getNextEventPointGift( int in_currentPoint, List<EventGift> in_giftList )
	{
		EventGift nextGift = null;

		int index = 0;
		for(int i = 0; i < in_giftList.Count; i++)
		{
			if(in_currentPoint >= in_giftList[i].variable)
			{
				index++;
			}
			else
			{
				break;
			}
		}

		if( index < in_giftList.Count )
		{
			nextGift = in_giftList[index];
		}

		return nextGift;
	}
}
