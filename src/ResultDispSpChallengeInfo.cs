/*
 * Shows the result of a special challenge stage. SetStageInfo fills the score, total and rank
 * labels, then requests the event bonus list. The success callback SetPointBonusList gathers the
 * point-threshold gifts, and SetDisplay then starts the Display coroutine. Display waits for the
 * inherited isMoveEnd flag, plays the judge animation, counts up the earned points, and then shows
 * either the reward just won or the next reward still to reach. resultSpChallengeInfo is set first
 * and is read by every later step, and isDispEnd turns true only when Display finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// SPチャレンジ表示
/// </summary>
public class ResultDispSpChallengeInfo : ResultDispJudgeInfo 
{
	private const string START_ANIMATION_TRIGGER = "StartAnimationTrigger";
	private const string END_ANIMATION_TRIGGER = "EndAnimationTrigger";

	[SerializeField]
	public AudioClip ChallengeSuccessSE;
	public GetEventRanking getEventRanking = null;

	[SerializeField]
	public common_ActNumberAppear labelPoint;
	// チャレンジ文言表示
	public UILabel clearText;

	public UILabel getPointLabel;
	public UILabel getPointLabelBase;
	public UILabel totalPointLabel;
	public UILabel rankLabel;
	public UILabel labelCurrentMyRanking;
	public UISprite rateSprite;				// チャレンジペナルティ用

	public UISprite judgeSprite;
	/// <summary>
	/// Assigned in SetStageInfo before anything else runs, and read by every later step. Its
	/// pointGiftList also collects the gifts parsed from the bonus list.
	/// </summary>
	private ResultSpChallengeInfo resultSpChallengeInfo;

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
	public Transform transformEventRanking;

	public AudioClip getItemSE;

	public bool isDispEnd {get; protected set;}

	private bool otoGameStartFlg = false;

	public GameObject judgeObject;
	public Animator judgeSpriteAnimator;

	public override void SetStageInfo( StageInfoBase i_stage, ResultInfo serverResult, OtoStageResult result )
	{
		resultSpChallengeInfo = serverResult as ResultSpChallengeInfo;

		SetSprite();


		// Both labels get the raw play score, and getPointLabelBase stays visible until Display
		// swaps it for getPointLabel.
		getPointLabel.text = resultSpChallengeInfo.scoreItems.playScpre.ToString();
		getPointLabelBase.text = resultSpChallengeInfo.scoreItems.playScpre.ToString();
		totalPointLabel.text = resultSpChallengeInfo.eventData.userScore.ToString();

		// A rank is shown only when both the score and the rank are positive, so a score of 0 with
		// rank 5 still shows "-".
		if( resultSpChallengeInfo.eventData.userScore > 0 && resultSpChallengeInfo.eventData.userRank > 0 )
		{
			labelCurrentMyRanking.text = resultSpChallengeInfo.eventData.userRank.ToString();

		}
		else
		{
			labelCurrentMyRanking.text = "-";
		}
		// チャレンジ文言表示
		this.clearText.text = Messages.GetChallengeText(resultSpChallengeInfo.clear_type, resultSpChallengeInfo.clear_score);

		// The rest of the display waits for this request, because SetDisplay is reached only
		// through its success callback.
		GetBonusList();
    }

	private void SetSprite()
	{
		// Only rates 3 to 6 have a sprite, and any other rate leaves rateSprite with its current
		// sprite name.
		switch(resultSpChallengeInfo.challengeRate)
		{
			case 3:
				rateSprite.spriteName = "3bai";
				break;
			case 4:
				rateSprite.spriteName = "4bai";
				break;
			case 5:
				rateSprite.spriteName = "5bai";
				break;
			case 6:
				rateSprite.spriteName = "6bai";
				break;
		}
	}

	private void GetBonusList()
	{
		ConnectContainer con = new ConnectContainer();
		con.url = "https://api.game-host.example/1/Event/bonusList";
		con.key_value.Add("event_id", SelectStageData.event_id);
		// The parsed JSON goes to SetPointBonusList on success, and MissedGetJson runs on failure.
		con.SuccessedCallBack = SetPointBonusList;
		con.MissedCallBack = MissedGetJson;

		getJsonMasterData (103, con);
	}

	private void SetPointBonusList(object i_json)
	{
		{
			Dictionary<string, object> data = i_json as Dictionary<string, object>;
			// Keeps only event_gift entries whose event_type is 2, 4, 6 or 9 and that have a
			// gift_list, and from those only gifts with bonusType 2. These are appended in server
			// order, which is the order getNextEventPointGift scans. An entry without event_type
			// counts as 0 and is skipped.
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
					if(evGift.ContainsKey("gift_list")  && isEvGift)
					{
						List<object> giftList = evGift["gift_list"] as List<object>;
						foreach(Dictionary<string, object> item in giftList)
						{
							EventGift eventGift = new EventGift(item);
							if(eventGift.bonusType == 2)
							{
								resultSpChallengeInfo.pointGiftList.Add(eventGift);
							}
						}
					}
				}
			}
		}
		// Runs even when event_gift is absent, so the display still starts, with whatever
		// pointGiftList holds.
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
		StageInfoBase selectStage = resultSpChallengeInfo.selectStage;
		ScoreItems items = resultSpChallengeInfo.scoreItems;

		//	表示用画像に変更
		isDispEnd = false;

		// Only the sprite name is picked here, and the judge object stays hidden until Display
		// activates it and fires the start trigger.
		if( resultSpChallengeInfo.isClear == true )
		{
			judgeSprite.spriteName = "success";

		}
		else
		{
			judgeSprite.spriteName = "failed";

		}
		
		//	結果を表示
		StartCoroutine( "Display" );
	}

	/// <summary>
	/// クリアSEを再生(タイミングの都合上メソッド化)
	/// </summary>
	private void PlayClearSE()
	{
		if(resultSpChallengeInfo.isClear)
		{
			playSE( ChallengeSuccessSE );
		}
    }

	private void AnimationEnd()
	{
		judgeSpriteAnimator.SetTrigger(END_ANIMATION_TRIGGER);
	}


	/// <summary>
	/// 結果の表示中処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator Display()
	{
		while( isMoveEnd == false ) yield return null;

		// Reached once isMoveEnd turns true, which is checked every frame, and the fixed waits
		// after this pace the judge, point and reward reveals.
		yield return new WaitForSeconds( 0.5f );

		judgeObject.gameObject.SetActive(true);
		judgeSpriteAnimator.SetTrigger(START_ANIMATION_TRIGGER);

		yield return new WaitForSeconds( 0.4f );

		int i = 0;

		if( resultSpChallengeInfo.isClear == true )
		{
			// Points count only on a clear, as play score times challenge rate, so 1200 at rate 3
			// gives 3600, and a failure counts up 0.
			i = resultSpChallengeInfo.scoreItems.playScpre * resultSpChallengeInfo.challengeRate;
		}
		getPointLabelBase.gameObject.SetActive(false);
		getPointLabel.gameObject.SetActive(true);

		//	追加ポイント分カウントを増やして表示
		labelPoint.setActive( i );


		yield return new WaitForSeconds( 0.5f );

		// The won-reward sequence needs both a clear and a gift from the server, and otherwise the
		// next unreached threshold is looked up.
		if( resultSpChallengeInfo.isClear == true && resultSpChallengeInfo.getPointGift != null )
		{
			yield return new WaitForSeconds( 0.3f );

			objectGetItemBg.SetActive( true );
			yield return new WaitForSeconds( 0.5f );
			labelGetItemCount.text = resultSpChallengeInfo.getPointGift.itemCount.ToString();
			parentGetItem.SetActive( true );

			setRewardImage( resultSpChallengeInfo.getPointGift );
			playSE( getItemSE );

			yield return new WaitForSeconds( 0.5f );

			objectGetRewardText.SetActive( true );
			yield return new WaitForSeconds( 0.1f );
			objectGetItemText.SetActive( true );
			setRewardName( resultSpChallengeInfo.getPointGift );

			yield return new WaitForSeconds( 0.1f );

			objectGetItemStarEffect.SetActive( true );

		}
		else
		{
			int currentPoint = resultSpChallengeInfo.eventData.userScore;
			EventGift nextEventGift = getNextEventPointGift( currentPoint, resultSpChallengeInfo.pointGiftList );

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
				Vector3 pos = transformEventRanking.localPosition;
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
		if( in_eventPointGift.itemType == 10 )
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
	/// one it does not. For an ascending list this gives the lowest unreached reward. With
	/// thresholds 100, 300 and 500, a score of 320 gives index 2, the 500 gift. A score of 600
	/// gives index 3, equal to Count, so null is returned, as it also is for an empty list.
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
