/*
 * Runs the event gacha cycle. SetActive stores the event, point and gacha data, then opens the
 * modal with StartAnimation as its draw callback. StartAnimation records the returned point count,
 * pushes it to the ReleaseEventController and keeps the results. After half a second it clears the
 * controller's active screen, blacks the background and hides the header and footer. It then
 * restores them and the BGM (the boss track once the boss has appeared) and shows the result
 * prefab, which can reopen the modal through CreateGachaModal.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HalloweenGachaController : common_Controller
{
	public AudioClip bossBGM;

	public void SetActive(int sceneIndex, int myGachaPoint, EventInfo myEventInfo, EventBannerInfo myEventBannerInfo, EventGachaData eventGachaData, Action callbackGoPresentScene)
	{
		this.sceneIndex = sceneIndex;
		this.myGachaPoint = myGachaPoint;
		this.myEventInfo = myEventInfo;
		this.myEventBannerInfo = myEventBannerInfo;
		this.eventGachaData = eventGachaData;
		this.callbackGoPresentScene = callbackGoPresentScene;
		CreateGachaModal();
	}
	
	/// <summary>
	/// ガチャモーダルの生成
	/// </summary>
	private void CreateGachaModal()
	{
		GameObject selectObj;
		selectObj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event03/", "HalloweenGachaModal", this.gameObject);
		HalloweenGachaModal script = selectObj.GetComponent<HalloweenGachaModal>();
	
		// The modal receives the banner's version_id for its image request, and StartAnimation
		// becomes its draw-finished callback.
		script.SetActive( this.myGachaPoint, this.myEventInfo, this.myEventBannerInfo.version_id, this.eventGachaData, GoPointChallenge, StartAnimation );
	}
	
	private void StartAnimation( int gachaAnimationPattern, int latestGachaPoint, List< EventGachaResultInfo > gachaResultList )
	{
		// A result screen left from an earlier draw is destroyed, so at most one result object
		// exists; CreateGachaResult assigns the new one.
		if( this.gachaResult != null )
		{
			Destroy( this.gachaResult);
		}
		
		this.myGachaPoint = latestGachaPoint;
		
		// 未更新のアイテム個数反映
		ReleaseEventController rec = ObjectManager.Instance.ReleaseEventRoot.GetComponent<ReleaseEventController>();
		// The point count returned by the draw is sent to the event controller under the gacha
		// item id, so the controller's stored count matches it.
		rec.UpdateMyGachaPoint( this.eventGachaData.gacha_item_id, this.myGachaPoint );
		
		// ガチャ獲得物保存用
		this.gachaResultList = gachaResultList;

		StartCoroutine( StartAnimationWithWait( gachaAnimationPattern ) );	
		
	}
	
	private IEnumerator StartAnimationWithWait( int gachaAnimationPattern )
	{
		yield return new WaitForSeconds( 0.5f );

		if(ObjectManager.Instance.ReleaseEventRoot != null)
		{	
			ReleaseEventController rec = ObjectManager.Instance.ReleaseEventRoot.GetComponent<ReleaseEventController>();
			if(rec.activeObject != null)
			{
				// Whatever screen the controller holds as active is destroyed; GoPointChallenge
				// sets this object as that active screen.
				Destroy(rec.activeObject);
			}
			
			rec.SetMyBGColor(Color.black ,Color.black);
		}
		
		Utility.ResetMemory();
		// 雰囲気演出のためヘッダーとフッターを隠す
		ObjectManager.Instance.sceneCon.Header_Hide ();
		ObjectManager.Instance.sceneCon.Fooder_Hide ();
		// FinishGachaAnimation runs in the same frame, so the header and footer hidden just above
		// reappear at once.
		FinishGachaAnimation();
	}
		
	private void FinishGachaAnimation()
	{
		// ヘッダーとフッターを再表示させる
		ObjectManager.Instance.sceneCon.Header_Appear ();
		ObjectManager.Instance.sceneCon.Fooder_Appear ();

		if(ObjectManager.Instance.ReleaseEventRoot != null)
		{	
			ReleaseEventController rec = ObjectManager.Instance.ReleaseEventRoot.GetComponent<ReleaseEventController>();
			rec.SetMyBGColor();
		}

		// The modal set the BGM volume to 0 before calling back, so volume is changed here before
		// the track restarts.
		changeVolume();

		if( myEventInfo.bossAppearFlg )
		{
			playBGM( bossBGM );
		}
		else
		{
			playBGM();
		}
		
		
		CreateGachaResult();
	}

	
	private void CreateGachaResult()
	{
		this.gachaResult = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event03/", "HalloweenGachaResult", this.gameObject);
		HalloweenGachaResult script = this.gachaResult.GetComponent<HalloweenGachaResult>();
		// The result screen gets a new list holding the same items, and CreateGachaModal lets it
		// open the modal for another draw.
		script.SetActive( this.sceneIndex, new List< EventGachaDropItemInfo >( this.gachaResultList ), this.myEventInfo, GoPointChallenge, GoPresentScene, CreateGachaModal );
	}
	
	private void GoPresentScene()
	{
		if( callbackGoPresentScene != null )
		{
			callbackGoPresentScene();
		}
	}

	private void GoPointChallenge()
	{
		// Without the event root there is no controller to switch screens, so the call does
		// nothing.
		if(ObjectManager.Instance.ReleaseEventRoot == null)
		{
			return;
		}

		ReleaseEventController rec = ObjectManager.Instance.ReleaseEventRoot.GetComponent<ReleaseEventController>();

		//もともといた呼ぶもとのオブジェクトを取得
		rec.activeObject = this.gameObject;  
		rec.SelectEvent(EventTypeInfo.EVENT_TYPE.BOSS_APPEAR,true);
	}

	private const int CALL_EVENT_TOP = 1;			// イベントトップ画面
	private const int CALL_POINT_CHALLENGE = 2;		// イベント・ポイント・チャレンジ画面
	private const int CALL_EVENT_CLOSE_TOP = 3;		// イベンド終了後のイベントページ（イベントバナーがチャレンジになっているところ）

	
	/// <summary>
	/// Set by SetActive; myGachaPoint is then replaced after each draw by the latest count the
	/// server returned.
	/// </summary>
	private int myGachaPoint;
	private EventInfo myEventInfo;
	private EventBannerInfo myEventBannerInfo;
	private EventGachaData eventGachaData;
	private Action callbackGoPresentScene;

	private List< EventGachaResultInfo > gachaResultList;
	private int sceneIndex;
	
	private GameObject gachaResult;

}
