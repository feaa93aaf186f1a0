/*
 * Shows the gacha draw modal. SetActive fills the price and owned-point labels, requests the gacha
 * image and plays the appear animation. Drawing is refused until setImageData has received the
 * image, and only one draw can run at a time. A result hides the modal, mutes the BGM and forwards
 * the data to the caller. A failure re-enables tapping and restores the BGM. Update calls checkEnd
 * every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HalloweenGachaModal : common_Controller
{
	public AudioClip bossBGM;

	void Update()
	{
		checkEnd();
	}

	public void SetActive( int myGachaPoint, EventInfo myEventInfo, float version_id, EventGachaData eventGachaData, Action callbackGoPointChallenge, Action<int,int,List< EventGachaResultInfo >> callback )
	{
		this.myGachaPoint = myGachaPoint;
		this.myEventInfo = myEventInfo;
		this.eventGachaData = eventGachaData;
		this.callbackGoPointChallenge = callbackGoPointChallenge;
		this.callback = callback;
		
		// 初期化処理
		if( gachaPriceLabel != null )
		{
			// Each label is set only when it is assigned in the inspector; the price comes from
			// the gacha data and the count from the value passed in.
			gachaPriceLabel.text = "1回　あめちゃん" + this.eventGachaData.gacha_price.ToString() + "個";
		}
		if( myGachaPointLabel != null )
		{
			myGachaPointLabel.text = "現在所持数　" + this.myGachaPoint.ToString() + "個";
		}
		
		{
			// The image name is built from the gacha id, e.g. id 3 gives event_gacha_3.png, and is
			// fetched from the event's path at the given version.
			string eventGachaImageFileName = "event_gacha_" + eventGachaData.event_gacha_id.ToString() + ".png";
			getImageData(this.myEventInfo.GetFilePath(), eventGachaImageFileName, version_id );
		}
		
		base.onModal_Appear();
	}
		
	/// <summary>
	/// ガチャ素材画像読み込み
	/// </summary>
	public override void setImageData(Texture2D img)
	{
		eventGachaTexture.mainTexture = img;
		eventGachaTexture.MakePixelPerfect();
		getDataEndFlg = true;
	}
	
	/// <summary>
	/// ガチャを引く
	/// </summary>
	private void OnPushGacha()
	{
		// Taps are ignored until the image has loaded and while a draw is running; only
		// ResetTapFlg, the failure callback, clears tapFlg again.
		if( tapFlg || !getDataEndFlg )
		{
			return;
		}
		tapFlg = true;
		
		// ガチャ演出に移行する際に戻るボタンを押した画面に残さないように
		this.ExecEventGacha();
	}
	
	private void ExecEventGacha()
	{
		// ガチャ実行処理
		hideBackButton();
		// sendEventGacha calls SetEndGachaResult with the result or ResetTapFlg on failure.
		sendEventGacha.execGacha( eventGachaData, SetEndGachaResult, ResetTapFlg );
	}	
	
	private void SetEndGachaResult( int animationPattern, int latestGachaPoint, List< EventGachaResultInfo > gachaResultList )
	{
		// ガチャ退場アニメーション
		onModal_Hide();
		
		if( callback != null )
		{
			// ガチャ演出移行時の効果音が聞こえないようにするために音量を0にして再生中の音を鳴らないようにする
			ObjectManager.Instance.GetBGM().ChangeVolume(0);
			callback( animationPattern, latestGachaPoint, gachaResultList );
		}
	}
	private void ResetTapFlg()
	{
		tapFlg = false;
		changeVolume();
		if( myEventInfo.bossAppearFlg )
		{
			playBGM( bossBGM );
		}
		else
		{
			playBGM();
		}
	}
	
	/// <summary>
	/// 閉じる
	/// </summary>
	private void OnPushClose()
	{
		onModal_Hide();
	}
	
	
	private int needGachaPoint;
	private int myGachaPoint;
	private EventInfo myEventInfo;
	private EventGachaData eventGachaData;
	private Action callbackGoPointChallenge;

	public UILabel gachaPriceLabel;
	
	public UILabel myGachaPointLabel;
	
	public HalloweenSendEventGachaInfo sendEventGacha;
	
	private Action< int, int, List< EventGachaResultInfo > > callback;
	private bool tapFlg;
	private bool getDataEndFlg;
	
	public UITexture eventGachaTexture;
}
