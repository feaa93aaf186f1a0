/*
 * Roulette page: gets the roulette data, either the user's saved confirmed roulette or a fresh
 * request through getRouletteStage, and hands it to Event09_RouletteRoll. Event09_PageController
 * polls IsRouletteReady to decide when to fade this page in. When the reels stop, OnStopRoulette
 * copies the chosen music and challenge into the stage and gives it back to the controller.
 * SendStopRoulette then reports the stop and moves on to booster selection.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ルーレット選択
/// </summary>
public class Event09_RouletteStage : ReleaseEventTypePageBase, IRouletteStop
{
	public const string PREFAB_NAME = "Event09_RouletteStage";

	public Event09_RouletteRoll roulette;

	protected RouletteTextData rouletteData;
	protected GetReleaseEventRouletteStageNew getRouletteStage;
	protected StageInfoBase selectStage;

	/// <summary>
	/// Reset before the stop request and set by OnSendStopRoulette; SendStopRoulette polls it each
	/// frame.
	/// </summary>
	protected bool isSendStopRoulette;

	private Event09_UserInfo userInfo;
	/// <summary>
	/// True when resuming a saved roulette. IsRouletteReady then reports ready at once, and
	/// SendStopRoulette skips the stop request.
	/// </summary>
	protected bool isConfirmedRoulette;

	/// <summary>
	/// ページ開始
	/// </summary>
	public override void SetActive( PageSequencerBase in_sequencer )
	{
		base.SetActive( in_sequencer );
		// Cleared so that IsRouletteReady waits for fresh data rather than the previous visit's.
		rouletteData = null;
		Setup();
	}

	/// <summary>
	/// ページのセットアップ
	/// </summary>
	protected virtual void Setup()
	{
		userInfo = sequencer.eventTypeInfo.userEventInfo as Event09_UserInfo;

		//----------
		// ステージ情報
		//----------
		Event09_PageController pageController = pageSequencer as Event09_PageController;
		selectStage = pageController.selectStageInfo;

		ReleaseEventStageInfo stageInfo = selectStage as ReleaseEventStageInfo;
		// Pads the image id to three digits behind an underscore: 7 gives "_007", 123 gives
		// "_123".
		string imageId = "_" + stageInfo.image_id.ToString().PadLeft( 3, '0' );
		roulette.CreateBackground( sequencer.eventBannerInfo, imageId );

		//----------
		// すでにルーレットの選択状態が保存されていれば
		// そこから始める
		//----------
		if( userInfo.confirmedRoulette != null )
		{
			isConfirmedRoulette = true;
			// The saved stage replaces the controller's stage, so the rolled values are later
			// written onto the saved object.
			selectStage = userInfo.confirmedStage;
			rouletteData = userInfo.confirmedRoulette;
			roulette.SetActive( null, this, rouletteData );
		}
		else
		{
			//----------
			// ルーレットの準備
			// 負荷をかけないように必要になったら使われる
			//----------
			if( getRouletteStage == null )
			{
				// The fetch component is made once, parented under this page, and reused on later
				// Setup calls.
				GameObject getRouletteObject = new GameObject( "getRouletteStage" );
				setParent_Object( gameObject.transform, getRouletteObject.transform );
				getRouletteStage = getRouletteObject.AddComponent<GetReleaseEventRouletteStageNew>();
			}
			StartCoroutine( "PrepareWait" );
		}
	}

	/// <summary>
	/// 待ち
	/// </summary>
	protected IEnumerator PrepareWait()
	{
		// Starts the request, then polls each frame until OnGetRouletteStage has stored data and
		// the roll reports IsReady. Only then is the roll started with that data.
		getRouletteStage.GetRouletteStage( OnGetRouletteStage, (int)sequencer.eventType, selectStage.id );
		while( IsRouletteReady() == false )
		{
			yield return null;
		}
		roulette.SetActive( rouletteData, this );
	}

	/// <summary>
	/// ルーレットの準備が完了したか
	/// </summary>
	public bool IsRouletteReady()
	{
		if( roulette != null )
		{
			// A confirmed resumption counts as ready even before data or the roll itself is ready.
			return ( roulette.IsReady() && ( rouletteData != null ) ) || isConfirmedRoulette;
		}
		return false;
	}

	/// <summary>
	/// ルーレットの停止を送信
	/// </summary>
	protected virtual IEnumerator SendStopRoulette()
	{
		int eventId = sequencer.eventInfo.event_id;
		int eventTypeId = (int)sequencer.eventType;
		// Read before the confirmed check, so rouletteData must be non-null on both paths.
		int choiceRouletteId = rouletteData.choiceMusic.id;

		if( isConfirmedRoulette == false )
		{
			isSendStopRoulette = false;
			getRouletteStage.StopRoulette(
				OnSendStopRoulette,
				eventId,
				eventTypeId,
				choiceRouletteId,
				selectStage.id
			);

			while( isSendStopRoulette == false )
			{
				yield return null;
			}
		}

		//----------
		// ブースター選択ページへ
		//----------
		pageSequencer.NextSequence( (int)Event09_PageController.PageType.SELECT_BOOSTER );
	}

	/// <summary>
	/// ルーレットを止めて選ばれたステージを表示
	/// </summary>
	protected virtual void SelectRouletteStage()
	{
		// Copies the rolled challenge and music onto the stage object that the later pages use.
		selectStage.clearType		= rouletteData.choiceChallenge.clearType;
		selectStage.clearPoint		= rouletteData.choiceChallenge.clearScore;
		selectStage.music_id		= rouletteData.choiceMusic.musicId;
		selectStage.boss_id			= rouletteData.choiceMusic.enemyId;
		selectStage.track_number	= rouletteData.choiceMusic.trackNumber;
		// Two lookups: the music's band index gives the band id, and the band id then gives the
		// attribute used by support selection.
		selectStage.band_id			= BandData.bandList[MusicData.getBandID( selectStage.music_id )].id;
		selectStage.attribute		= BandData.bandList[selectStage.band_id].zokusei_id;
		selectStage.music_title		= MusicData.musicList[selectStage.music_id].title;
		selectStage.stage_status	= (int)StageInfoBase.TOUR_TYPE.ONE_PLAY;	// 挑戦あり固定
		// Defaults to ONE_PLAY; any non-zero boss id turns the stage into BOSS_BATTLE.
		if( selectStage.boss_id != 0 )
		{
			selectStage.stage_status = (int)StageInfoBase.TOUR_TYPE.BOSS_BATTLE;
		}
		Event09_PageController pageController = pageSequencer as Event09_PageController;
		// Writes the stage back so the controller's support and deck pages read the rolled result.
		pageController.selectStageInfo = selectStage;
		
		StartCoroutine( "SendStopRoulette" );
	}

	/// <summary>
	/// ルーレットの停止を送った
	/// </summary>
	protected void OnSendStopRoulette()
	{
		isSendStopRoulette = true;
	}

	/// <summary>
	/// ルーレットデータ取得完了
	/// </summary>
	protected void OnGetRouletteStage( RouletteTextData in_rouletteData )
	{
		rouletteData = in_rouletteData;
	}

	/// <summary>
	/// ルーレットを止めた
	/// </summary>
	public void OnStopRoulette()
	{
		SelectRouletteStage();
	}
}
