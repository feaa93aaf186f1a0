/*
 * Parses the server result of a boss-appear, box-gacha or boss-renew event stage into the shared
 * ResultInfo fields and boss-specific data, then pushes the new event state into the static
 * SelectStageData. setResultInfo first snapshots the selected band before applying new band data.
 * It then reads clear, score and gift results, takes boss, gauge, gacha and roulette data from
 * user_event_info, fills empty defaults for missing objects, and finally calls UpdateEventInfo.
 * The three private stage-type flags set at its start decide which event_types entry and user-info
 * class UpdateEventInfo uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultBossAppear : ResultInfo
{
	// ガチャ獲得品
	public EventGift eventGift;

	// ボス演出後用フィーバーゲージ
	public float beforeBossMeter;
	// ボス演出後用フィーバーゲージ(ボス出現後の後スタートの場合)
	public float currentBossMeter;
	// フィーバーゲージ増減アニメーション種別
	public EventBossMeter.AnimationType meterAnimationType;
	// フィーバーゲージ回数オーバー音声
	public int bossMeterRunawayVoiceId;

	// イベントボス
	public int bossId;

	// ボス情報
	public BossInfo bossInfo;

	// ボス参戦フラグ
	public bool isBossEntry;

	// スコアアイテム
	public ScoreItems scoreItems;

	// ユーザーランキング
	public EventUserRank userRank;

	// ルーレットデータ(今回は事前に決まっている)
	public RouletteTextData roulette;

	public List<Episode> infoEpisodeList;
	public List<Dictionary<string, object>> infoNextTourAreaDataList;

	/// <summary>
	/// Set from SelectStageData.stage at the top of setResultInfo and read by UpdateEventInfo; at
	/// most one of the three is true for a given stage.
	/// </summary>
	private bool isBossAppear;
	private bool isBoxGacha;
	private bool isBossRenew;


	public ResultBossAppear(){
		
	}
	
	public ResultBossAppear(Dictionary<string, object> in_result) : base(in_result){
	}

	public override void setResultInfo ( Dictionary<string, object> in_result )
	{
		// The copy is taken before SetBandData applies user_band further down, so prevBand keeps
		// the band values from before this stage.
		BandInfo selectedBand = BandData.bandList[SelectStageData.band_id];
		prevBand = new BandInfo();
		prevBand.SetBandParamator (selectedBand.id, selectedBand.hp, selectedBand.level, selectedBand.maxLevel, selectedBand.exp, selectedBand.soul);
		
		selectStage = SelectStageData.stage;
		isBossAppear = (selectStage.stage_type == StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR);
		isBoxGacha = (selectStage.stage_type == StageInfoBase.STAGE_TYPE.BOX_GACHA);
		isBossRenew = (selectStage.stage_type == StageInfoBase.STAGE_TYPE.BOSS_RENEW);

		// ユーザー情報
		if (in_result.ContainsKey ("user_data")) {
			UserData.set_User_Info(in_result["user_data"] as Dictionary<string,object>);
		}

		// 付与された友像力
		getFriendPoint = Utility.changeIntItem(in_result,"add_friend_point",0);
		// 付与された経験値
		getUserExp = Utility.changeIntItem(in_result,"add_exp",0);

		// ステージクリア判定
		if (Utility.changeIntItem(in_result,"clear_flg",0) == 1) {
			// Only an exact 1 marks the stage cleared; any other value leaves isClear as it was.
			isClear = true;
		}
		
		// ハイスコア判定
		if (in_result.ContainsKey ("high_score_flg") && Utility.changeIntItem(in_result,"high_score_flg",0) == 1) {
			isHiScore = true;
		}
		// コンボ回数
		combo = Utility.changeIntItem(in_result,"combo_count",0);
		// スコア
		score = Utility.changeIntItem(in_result,"score",0);
		
		// フルコンボ判定
		if (Utility.changeIntItem(in_result,"full_combo_flg",0) == 1) {
			isFullCombo = true;
		}
		
		// マスターコンボ判定
		if (Utility.changeIntItem(in_result,"master_combo_flg",0) == 1) {
			isMasterCombo = true;
		}
		
		// ステージ獲得グレード
		getGrade = Utility.changeIntItem(in_result,"grade",0);

		// バンド経験値
		getBandExp = (int)Utility.changeFloatItem(in_result,"band_add_exp",0);
		
		// ユーザー情報(バンド込み)
		if (in_result.ContainsKey ("user_band")) {
			SetBandData(BandData.bandList[SelectStageData.band_id],in_result["user_band"] as Dictionary<string,object>);
		}

		//ユーザーのレベル計算
		SetExpUserLevel();
		
		// クリアしていた場合
		if (isClear) {
            // A challenge_result value that isn't a dictionary yields null, and the whole
            // challenge block is skipped.
            Dictionary<string, object> challengeResult = in_result["challenge_result"] as Dictionary<string, object>;

            // チャレンジステージ情報があった場合
            if (challengeResult != null)
            {
                // チャレンジ成功
                if (Utility.changeIntItem(challengeResult, "result", 0) == 1)
                {
                    isChallengeClear = true;
                }
                else
                {
                    isChallengeClear = false;
                }


                Dictionary<string, object> chaArray = null;
                if (challengeResult.ContainsKey("gift"))
                {
                    chaArray = challengeResult["gift"] as Dictionary<string, object>;
                }

                if (chaArray != null)
                {
                    List<object> chaList = chaArray["gift_data"] as List<object>;

                    foreach (object tmp in chaList)
                    {
                        // Every challenge gift is added to getGiftList. A FIRST_CHALLENGE gift
                        // also sets isChallengeFirstClear, and any type other than CLEAR sets
                        // isExistChallengeGift.
                        GiftInfo giftInfo = new GiftInfo(tmp as Dictionary<string, object>);

                        // 初回クリア報酬判定
                        switch (giftInfo.giftType)
                        {
                            // 初回報酬
                            case GiftInfo.GIFT_TYPE.FIRST_CHALLENGE:
                                isChallengeFirstClear = true;
                                break;

                            // 通常チャレンジ
                            case GiftInfo.GIFT_TYPE.NORMAL_CHALLENGE:
                                break;
                        }

                        getGiftList.Add(giftInfo);

                        if (giftInfo.giftType != GiftInfo.GIFT_TYPE.CLEAR)
                        {
                            isExistChallengeGift = true;
                        }
                    }
                }
            }


			// Only boss-renew results fill the next tour areas and episode list; both stay null
			// for other stage types or when their keys are absent.
			if( isBossRenew )
			{
				if( in_result.ContainsKey( "next_tour_area_data" ) )
				{
					infoNextTourAreaDataList = new List<Dictionary<string, object>>();
					Dictionary<string, object> nextTourAreaDataList = in_result["next_tour_area_data"] as Dictionary<string, object>;
					foreach( var data in nextTourAreaDataList )
					{
						// Null values are skipped; a non-dictionary value is still added, as null,
						// through the as cast.
						if( data.Value != null )
						{
							infoNextTourAreaDataList.Add( data.Value as Dictionary<string, object> );
						}

					}
				}				
				
				// 未解放MUSIC情報取得
				if ( in_result.ContainsKey( "episode_list" ) ) 
				{
					infoEpisodeList = new List<Episode>();
					Dictionary<string, object> tmpEpisodeList = in_result["episode_list"] as Dictionary<string, object>;
					// episode_list is nested two levels deep, and only inner dictionaries holding
					// an episode_mst key become Episode objects.
					foreach( var data in tmpEpisodeList )
					{
						Dictionary<string, object> tmp2 = data.Value as Dictionary<string, object>;
						foreach( var data2 in tmp2 )
						{
							Dictionary<string, object> tmp = data2.Value as Dictionary<string, object>;
							if( tmp != null && tmp.ContainsKey("episode_mst") )
							{
								Episode info = new Episode( tmp );
								infoEpisodeList.Add( info );
							}
						}
					}
				}
			}




			// 付与したアイテムを取得
			Dictionary<string, object> resDic = in_result["stage_result"] as Dictionary<string, object>; 
			Dictionary<string, object> chaArray2 = resDic["gift"] as Dictionary<string, object>;
			if(chaArray2 != null && chaArray2.ContainsKey ("gift_data"))
			{
				List<object> chaList = chaArray2["gift_data"] as List<object>;
				
				foreach (object tmp in chaList) {
					// Only entries whose runtime type is exactly Dictionary<string, object> become
					// GiftInfo; all others are dropped.
					if( tmp.GetType() == typeof(Dictionary<string, object>) ) {
						GiftInfo giftInfo = new GiftInfo (tmp as  Dictionary<string, object>);
						getGiftList.Add (giftInfo);
					}
				}
			}
		}
		
		// Sums giftItemCount over CLEAR and NORMAL gifts whose giftItemType is 4, across the whole
		// getGiftList including challenge gifts. Example: a CLEAR gift of 100 and a NORMAL gift of
		// 50, both type 4, plus a FIRST_CHALLENGE gift of 30, give getSoundoll 150.
		int getSounColl = 0;
		foreach (GiftInfo chg in getGiftList) {
			bool _isAdd = false;
			_isAdd |= (chg.giftType == GiftInfo.GIFT_TYPE.CLEAR);
			_isAdd |= (chg.giftType == GiftInfo.GIFT_TYPE.NORMAL);
			
			if (_isAdd && chg.giftItemType == 4) {
				getSounColl += chg.giftItemCount;
			}
		}
		getSoundoll = getSounColl;
		
		// SC取得.
		if (in_result.ContainsKey ("point_list") && in_result["point_list"].GetType() == typeof(Dictionary<string, object> )) {
			scoreItems = new ScoreItems(in_result["point_list"] as Dictionary<string, object>);
		}
		// ランキング取得.
		if (in_result.ContainsKey ("user_rank") && in_result["user_rank"] is Dictionary<string, object>) {
			userRank = new EventUserRank(in_result["user_rank"] as Dictionary<string, object>);
		}		

		bossInfo = new BossInfo ();
		// Boss data is read only when user_event_info is exactly a Dictionary<string, object>.
		// Otherwise bossInfo stays a blank BossInfo and bossId, the gauges and isBossEntry keep
		// their previous values.
		if (in_result.ContainsKey("user_event_info") && in_result["user_event_info"].GetType() == typeof(Dictionary<string, object>)) {
			// ボス情報取得
			Dictionary<string, object> tmp = in_result ["user_event_info"] as Dictionary<string, object>;
			bossId = Utility.changeIntItem (tmp, "enemy_id", 0);
			if (tmp.ContainsKey ("enemy_info")) {
				Dictionary<string, object> enemyDict = tmp ["enemy_info"] as Dictionary<string, object>;
				if (enemyDict != null) {
					bossInfo.setBossOne (enemyDict);
				}
			}
			
			// ボス出現してる?
			isBossEntry = Utility.changeIntItem(tmp, "enemy_flag", 0) == 1;
			
			// ボスゲージ情報
			beforeBossMeter 			= Utility.changeFloatItem(tmp, "enemy_gauge_before", 0);
			currentBossMeter			= Utility.changeFloatItem(tmp, "enemy_gauge", 0);
			
			// A gauge type not defined in EventBossMeter.AnimationType falls back to NORMAL.
			int gaugeType = Utility.changeIntItem(tmp, "enemy_gauge_type", 0);
			if(System.Enum.IsDefined( typeof(EventBossMeter.AnimationType), gaugeType)){
				meterAnimationType	= (EventBossMeter.AnimationType)gaugeType;
			}else{
				meterAnimationType 	= EventBossMeter.AnimationType.NORMAL;
			}
			bossMeterRunawayVoiceId 	= Utility.changeIntItem(tmp, "enemy_gauge_voice_id", 0);

			// ガチャ獲得品
			if (tmp.ContainsKey ("item_info")) {
				Dictionary<string, object> giftDict = tmp ["item_info"] as Dictionary<string, object>;
				if (giftDict != null) {
					eventGift = new EventGift (giftDict);
				}
			}

			// ボス抽選
			if (isBossEntry) {
				// Changes the BGM path held in the shared SelectStageData, not a field of this
				// result.
				SelectStageData.bgmFileName = "Sounds/Bgm/questselect_02";

				// roulette
				roulette = new RouletteTextData ();

				Dictionary<string, object> lotDict = null;
				if (in_result.ContainsKey ("lot_enemy_list") && in_result["lot_enemy_list"].GetType() == typeof(Dictionary<string, object>)) {
					lotDict = in_result ["lot_enemy_list"] as Dictionary<string, object>;
				}
				// SetBossList receives null when lot_enemy_list is missing or isn't exactly a
				// dictionary.
				roulette.SetBossList( lotDict );
				// The loop doesn't stop at a match, so if several entries share bossId the last
				// one becomes choiceBoss. With no match, choiceBoss is left as RouletteTextData
				// set it.
				for (int i = 0; i < roulette.bossList.Count; ++i) {
					if (roulette.bossList [i].enemyId == bossId) {
						roulette.choiceBoss = roulette.bossList [i];
					}
				}
	
				// Stays 0 when event_enemy_stage_id is absent, so only a music entry with eventId
				// 0 could then be chosen.
				int choiceEventStageId = 0;	
				if(tmp.ContainsKey("event_enemy_stage_id")) {
					choiceEventStageId = Utility.changeIntItem(tmp,"event_enemy_stage_id",0);
				}
				// lotDict is reset so that a missing stage list passes null rather than the boss
				// list read above.
				lotDict = null;
				if (in_result.ContainsKey ("lot_enemy_stage_list") && in_result["lot_enemy_stage_list"].GetType() == typeof(Dictionary<string, object>)) {
					lotDict = in_result ["lot_enemy_stage_list"] as Dictionary<string, object>;
				}
				roulette.SetMusicList( lotDict );
				for (int i = 0; i < roulette.musicList.Count; ++i) {
					if (roulette.musicList [i].eventId == choiceEventStageId) {
						roulette.choiceMusic = roulette.musicList [i];
					}
				}
			}
		}



		// These empty defaults mean UpdateEventInfo, which reads userRank.userRank, and later
		// readers never see null for these three objects.
		if (scoreItems == null) 
			scoreItems = new ScoreItems ();
		if (userRank == null) 
			userRank = new EventUserRank ();
		if (eventGift == null)
			eventGift = new EventGift ();


		// Must run after the defaults above and after the stage-type flags were set at the top.
		UpdateEventInfo (in_result);
	}
	
	/// <summary>
	/// Copies this result's rank, item and boss-appearance data into the shared
	/// SelectStageData.eventInfo, then rebuilds the booster lists. For stage types other than the
	/// three flagged ones, only the booster part runs.
	/// </summary>
	private void UpdateEventInfo(Dictionary<string, object> in_result){
		EventTypeInfo targetEventInfo = null;
		Dictionary<string, object> checkData = null;
		
		if(isBossAppear){
			// event_types is indexed by fixed event numbers: 3 for boss appear, 7 for box gacha
			// and 10 for boss renew, matching the Event03, Event07 and Event10 user-info classes
			// used below.
			targetEventInfo = SelectStageData.eventInfo.event_types[3];
		}else if(isBoxGacha){
			targetEventInfo = SelectStageData.eventInfo.event_types[7];
		}else if(isBossRenew){
			targetEventInfo = SelectStageData.eventInfo.event_types[10];
		}
		if (targetEventInfo != null) {
			// ユーザー ランキング情報.
			targetEventInfo.user_rank		= userRank.userRank;
			targetEventInfo.user_score		= userRank.userScore;

			if (in_result.ContainsKey ("user_event_info")) {
				checkData = in_result["user_event_info"] as Dictionary<string, object>;
			}
			
			// アイテムシステム用初期化.
			if (checkData != null && checkData.ContainsKey("item_info"))
			{
				Dictionary<string, object> dict = checkData["item_info"] as Dictionary<string, object>;
				if (dict != null)
				{
					UserItemInfo userItemInfo = new UserItemInfo(dict);
					// Only an item_id already registered in userItemInfoList is replaced; unknown
					// items are ignored.
					if (SelectStageData.eventInfo.userItemInfoList.ContainsKey( userItemInfo.item_id ) ) {
						SelectStageData.eventInfo.userItemInfoList[userItemInfo.item_id] = userItemInfo;
					}
				}
			}

			// Reads bossAppearFlg as it stood before this result, so this check must come before
			// the flag is cleared below. For example, a box-gacha result while a boss was already
			// showing resets area_id to 0.
			if(	(isBoxGacha && SelectStageData.eventInfo.bossAppearFlg) ||
				(isBossRenew && SelectStageData.eventInfo.bossAppearFlg)   ){
				SelectStageData.area_id = 0;
			}
			
			// The appearance state is cleared first and set again only if the new user info
			// reports a boss, so a result without one leaves false and 0.
			SelectStageData.eventInfo.bossAppearFlg = false;
			SelectStageData.eventInfo.appearBossID = 0;
			if (isBossAppear) {
				// ボス出現情報
				if (checkData != null) {
					Event03_UserInfo user = new Event03_UserInfo(checkData);
					if(user.bossAppearFlg){
						SelectStageData.eventInfo.bossAppearFlg = true;
						SelectStageData.eventInfo.appearBossID = user.bossInfo.id;
					}
					targetEventInfo.userEventInfo = user;
				}
			}else if(isBoxGacha){
				if (checkData != null) {
					Event07_UserInfo user = new Event07_UserInfo(checkData);
					if(user.bossAppearFlg){
						SelectStageData.eventInfo.bossAppearFlg = true;
						SelectStageData.eventInfo.appearBossID = user.bossInfo.id;
					}
					targetEventInfo.userEventInfo = user;
				}
			}else if(isBossRenew){
				if (checkData != null) {
					Event10_UserInfo user = new Event10_UserInfo(checkData);
					if(user.bossAppearFlg){
						SelectStageData.eventInfo.bossAppearFlg = true;
						SelectStageData.eventInfo.appearBossID = user.bossInfo.id;
					}
					targetEventInfo.userEventInfo = user;
				}
			}
		}
		
		//イベントブースターのリストを取得する
		if (in_result.ContainsKey ("event_booster_item")) {
			Dictionary<string, object> boosterList = in_result["event_booster_item"] as Dictionary<string, object>;
			if (boosterList != null) {
				// Both booster lists are cleared only when event_booster_item is a dictionary, and
				// are then rebuilt in full from it.
				SelectStageData.eventInfo.boosterShopList.Clear ();
				SelectStageData.eventInfo.boosterUserList.Clear ();
				foreach (KeyValuePair<string, object> bNode in boosterList) {
					int shopItemId = -1;
					Dictionary<string, object> boosterInfo = bNode.Value as Dictionary<string, object>;
					if (boosterInfo != null && boosterInfo.ContainsKey ("shop_data")) {
						Dictionary<string, object> bShopData = boosterInfo ["shop_data"] as Dictionary<string, object>;
						if (bShopData != null) {
							EventBoosterShopInfo boosterShopInfo = new EventBoosterShopInfo ();
							boosterShopInfo.SetShopData (bShopData);
							SelectStageData.eventInfo.boosterShopList.Add (boosterShopInfo.shop_item_id, boosterShopInfo);
							shopItemId = boosterShopInfo.shop_item_id;
						}
					}

					// User data is recorded only for entries whose shop data was parsed, keyed by
					// that same shop_item_id. Dictionary.Add throws if two entries share a
					// shop_item_id.
					if (boosterInfo != null && boosterInfo.ContainsKey ("user_data") && shopItemId != -1) {
						Dictionary<string, object> bUserData = boosterInfo ["user_data"] as Dictionary<string, object>;
						if (bUserData != null) {
							EventBoosterUserInfo boosterUserInfo = new EventBoosterUserInfo ();
							boosterUserInfo.SetUserData (bUserData, shopItemId);
							SelectStageData.eventInfo.boosterUserList.Add (boosterUserInfo.shop_item_id, boosterUserInfo);
						}
					}
				}
			}
		}
	}
}
