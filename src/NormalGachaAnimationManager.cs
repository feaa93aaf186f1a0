/*
 * Drives the normal gacha presentation for either a single draw or a ten-card draw. A caller first
 * runs PrepareGachaSingle or PrepareGachaTen, which records the draw type in
 * gachaDropTriggerValue. StartAnimation then either plays the shutter clip or, when skipping,
 * jumps straight to the per-type wait phase through SwitchAnimation. The wait phase shows the
 * result button, whose state moves from all-open to OK, and OK reports completion through the
 * callback given to StartAnimation. The isPushedAllOpen and isPushedOK flags let each button
 * action run at most once per instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NormalGachaAnimationManager : common_Controller
{
	[SerializeField] private Animation animation;
	[SerializeField] private GameObject objCameraFlash;
	[SerializeField] private GameObject objShutter;
	[SerializeField] private GameObject objPhase4;
	[SerializeField] private GameObject objGachaSingle;
	[SerializeField] private GameObject objGachaTen;
	[SerializeField] private SuperGachaCardAnimationManager gachaCardAnimationMgr;
	[SerializeField] private GachaAnimatorController gachaAnimatorController;

	[Header("アニメーションファイル"),SerializeField]
	private AnimationClip[] arrAnimationClip;

	/// <summary>
	/// Values index arrAnimationClip, so the inspector order of clips must match this declaration
	/// order.
	/// </summary>
	private enum ANIMATIONS
	{
		PHASE_SHUTTER,
		PHASE_SINGLE_APPEAR,
		PHASE_SINGLE_WAIT,
		PHASE_TEN_APPEAR,
	}

	[Header("単発ガチャ終盤演出オブジェクト"),SerializeField]
	private SpriteRenderer sprCardSingle;
	[SerializeField] private GameObject objLoopShineGachaSingle;

	[Header("10連ガチャ終盤演出オブジェクト"),SerializeField]
	private GameObject objAppearGachaTen;
	[SerializeField] private GameObject objWaitGachaTen;
	[SerializeField] private GameObject objLoopShineGachaTen;
	[SerializeField] private GameObject objLoopCloudGachaTen;

	[Header("ボタン"),SerializeField]
	private UILabel lblBtn;
	[SerializeField] private GameObject objBtn;
	//実体は10連ガチャしか使用していない
	//1枚ガチャとデータ構造を合わせるため、名前の指定を10連にしている。
	[Header("ループ演出制御"),SerializeField]
	private SuperGachaLoopAnimationSwitchComponent loopCloud;
	[SerializeField] private SuperGachaLoopAnimationSwitchComponent loopShine;

	private enum BTN_STATUS
	{
		ALL_OPEN = 1,
		OK
	}

	[Header("単発ガチャ用カードタップ検知"), SerializeField]
	private SuperGachaCardAnimationUnit singleGachaCardAnimationUnit;

	[Header("単発ガチャスキップ関連"), SerializeField]
	private Transform trGetBromide;
	[SerializeField] private SuperGachaNewIconAnimation animationNew;
	[SerializeField] private Transform trNewIcon;

	private const int GACHA_SINGLE = 1;
	private const int GACHA_TEN = 2;

	/// <summary>
	/// Holds GACHA_SINGLE or GACHA_TEN once a Prepare method has run; while it is still 0,
	/// SwitchAnimation takes its ten-card branch because only GACHA_SINGLE is tested.
	/// </summary>
	private int gachaDropTriggerValue;
	private System.Action callbackAnimationFinish;

	private BTN_STATUS btnResultStatus = BTN_STATUS.ALL_OPEN;

	private bool isPushedAllOpen = false;
	private bool isPushedOK = false;

	private GetCardInfo getCardInfo;

	private bool isSkipEffect;

	#region SE
	[SerializeField] private AudioClip seTapUR;
	[SerializeField] private AudioClip seTapNormal;
	[SerializeField] private AudioClip seTapOK;
	//カードめくり時は共通
	//全めくり時はURの有無でSE発生ロジックを変更するためフィールド無し
	
	private bool isUR;
	#endregion

	/// <summary>
	/// 単発ガチャ用の準備
	/// </summary>
	public void PrepareGachaSingle(GetCardInfo getCardInfo, Texture2D cardTexture)
	{
		gachaDropTriggerValue = GACHA_SINGLE;
		// Kept for SkipGachaSingle, StartAnimationNewIcon and the single wait phase, which all
		// read newFlg or pass it on.
		this.getCardInfo = getCardInfo;

		objCameraFlash.SetActive(false);

		// The rect covers the whole texture and the pivot (0.5, 0.5) centres the sprite on the
		// renderer.
		Sprite cardSprite = Sprite.Create(cardTexture
		                                  , new Rect(0, 0, cardTexture.width, cardTexture.height)
		                                  , new Vector2(0.5f, 0.5f));

		sprCardSingle.sprite = cardSprite;
	}

	/// <summary>
	/// 10連ガチャ用の準備
	/// </summary>
	public void PrepareGachaTen(List<GetCardInfo> getCardList, System.Action callbackInitialized)
	{
		gachaDropTriggerValue = GACHA_TEN;
		isUR = IsExistUR(getCardList);

		objCameraFlash.SetActive(true);
		// ActivateObjectBtnOK is handed to the card manager so it can switch the button to OK
		// later; the last callback is left null here.
		gachaCardAnimationMgr.Init(getCardList, callbackInitialized, ActivateObjectBtnOK, null);
	}

	private bool IsExistUR(List<GetCardInfo> getCardList)
	{
		foreach(GetCardInfo info in getCardList)
		{
			// Rarity 5 is what this check treats as UR; the first match returns true, and an empty
			// list yields false.
			if(info.myCard.rare.Equals(5))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// スライド時にアニメーションを開始する
	/// </summary>
	public void StartAnimation(System.Action callbackAnimationFinish, bool isSkipEffect)
	{
		this.callbackAnimationFinish = callbackAnimationFinish;

		gachaAnimatorController.SetUnActiveObjects();

		this.isSkipEffect = isSkipEffect;

		// On skip, a single draw first snaps the bromide and New icon to their end-state scale,
		// and SwitchAnimation then enters the wait phase without the shutter or appear clips.
		if(this.isSkipEffect)
		{
			if(gachaDropTriggerValue.Equals(GACHA_SINGLE))
			{
				SkipGachaSingle();
			}
			SwitchAnimation();
		}
		else
		{
			// On this path SwitchAnimation is not called here, so the shutter clip runs alone
			// until something calls it.
			Play(ANIMATIONS.PHASE_SHUTTER, true);
		}
	}

	/// <summary>
	/// 単発ガチャのスキップ演出
	/// </summary>
	private void SkipGachaSingle()
	{
		// The two-argument Vector3 constructor sets z to 0, giving a scale of (0.63, 0.63, 0).
		trGetBromide.localScale = new Vector3(0.63f, 0.63f);
		if(getCardInfo.newFlg)
		{
			trNewIcon.localScale = Vector3.one;
			animationNew.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// ガチャ演出の層切り替え
	/// </summary>
	public void SwitchAnimation()
	{
		gachaAnimatorController.DeleteObject();
		objShutter.SetActive(false);

		if(gachaDropTriggerValue.Equals(GACHA_SINGLE))
		{
			objGachaSingle.SetActive(true);
			if(isSkipEffect)
			{
				SwitchSyncLayerAnimationGachaSingleWait();
			}
			else
			{
				Play(ANIMATIONS.PHASE_SINGLE_APPEAR, true);
			}
		}
		else
		{
			objGachaTen.SetActive(true);
			// The cloud loop is enabled before the skip check, so both the skipped and the
			// animated ten-card paths show it.
			objLoopCloudGachaTen.SetActive(true);
			if(isSkipEffect)
			{
				SwitchSyncLayerAnimationGachaTenWait();
			}
			else
			{
				Play(ANIMATIONS.PHASE_TEN_APPEAR, true);
			}
		}
	}

	/// <summary>
	/// 単発ガチャ待機演出を起動
	/// </summary>
	public void SwitchSyncLayerAnimationGachaSingleWait()
	{
		//ここでシャイン演出もつける
		objLoopShineGachaSingle.SetActive(true);

		// A single draw has no all-open step, so the button goes straight to OK.
		ActivateObjectBtnOK();

		singleGachaCardAnimationUnit.InitSingleGacha(getCardInfo);
		// Loop wrap mode keeps the wait clip repeating until the presentation ends.
		Play(ANIMATIONS.PHASE_SINGLE_WAIT, true, WrapMode.Loop);
		loopShine.Init();
	}

	/// <summary>
	/// 10連ガチャ待機演出を起動
	/// </summary>
	public void SwitchSyncLayerAnimationGachaTenWait()
	{
		//出現演出を消して、調整済みの位置で起動する	
		objAppearGachaTen.SetActive(false);
		objWaitGachaTen.SetActive(true);

		//シャイン演出
		objLoopShineGachaTen.SetActive(true);
		gachaCardAnimationMgr.StartWaitAnimation();

		// A ten-card draw resets to ALL_OPEN so the first press flips every card rather than
		// finishing.
		btnResultStatus = BTN_STATUS.ALL_OPEN;
		SetButtonText();

		loopCloud.Init();
		loopShine.Init();
	}

	/// <summary>
	/// 出現演出の切り替わり
	/// </summary>
	private void Play(ANIMATIONS animation
	           , bool isReset, WrapMode wrapMode = WrapMode.Once)
	{
		if(isReset)
		{
			// Stop halts every clip on the component, so with isReset only the new clip plays.
			this.animation.Stop();
		}

		string animName = arrAnimationClip[(int)animation].name;
		this.animation.Play(animName);
		// Layer and wrap mode are set on the clip's state right after Play; the default wrap mode
		// is Once.
		this.animation[animName].layer = 1;
		this.animation[animName].wrapMode = wrapMode;
	}

	/// <summary>
	/// 見出しの文字を表示
	/// </summary>
	public void StartAnimationNewIcon()
	{
		//新規判定
		animationNew.gameObject.SetActive(getCardInfo.newFlg);
		if(getCardInfo.newFlg)
		{
			animationNew.StartAnimationNewIcon();
		}
	}

	/// <summary>
	/// ボタンタップイベント
	/// </summary>
	public void OnPush()
	{
		if(btnResultStatus.Equals(BTN_STATUS.ALL_OPEN))
		{
			OnAllOpen();
			return;
		}
		OnOK();
	}

	/// <summary>
	/// ボタンOK表記に切り替え
	/// </summary>
	public void ActivateObjectBtnOK()
	{
		btnResultStatus = BTN_STATUS.OK;
		SetButtonText();
	}

	/// <summary>
	/// ボタンの表記を切り替え
	/// </summary>
	private void SetButtonText()
	{
		if(!objBtn.activeSelf)
		{
			objBtn.SetActive(true);
		}

		// ALL_OPEN shows the all-open label; every other state shows OK.
		string text = btnResultStatus.Equals(BTN_STATUS.ALL_OPEN)
						? "一気にめくる！"
						: "OK";
		lblBtn.text = text;
	}

	/// <summary>
	/// 全めくり演出の開始
	/// </summary>
	private void OnAllOpen()
	{
		// Repeat taps are ignored once all-open has run.
		if(isPushedAllOpen)
		{
			return;
		}
		isPushedAllOpen = true;

		PlayTapSE(true);

		// Switching to OK before AllOpen makes the next press route to OnOK.
		ActivateObjectBtnOK();
		gachaCardAnimationMgr.AllOpen();
	}
	
	/// <summary>
	/// 演出終了
	/// </summary>
	private void OnOK()
	{ 
		//リザルト画面に戻る
		if(isPushedOK)
		{
			return;
		}

		//10連ガチャの確定タイミング調整
		if(gachaDropTriggerValue.Equals(GACHA_TEN) &&
		   !gachaCardAnimationMgr.isAllOpen)
		{
			//全めくりが完了していないのでOK出来ない
			return;
		}

		isPushedOK = true;

		//カード全めくり完了状態でタップすると、カードタップ時の演出が発火する問題を回避
		PlayTapSE(false);

		FinishAnimation();
	}

	/// <summary>
	/// ボタン押下時のサウンド再生
	/// </summary>
	private void PlayTapSE(bool isAllOpen)
	{
		if(isAllOpen)
		{
			//URの有無
			AudioClip se = gachaCardAnimationMgr.IsExistUR()
							? seTapUR : seTapNormal;
			playSE(se);
		}
		else
		{
			playSE(seTapOK);
		}
	}

	/// <summary>
	/// 演出終了処理
	/// </summary>
	public void FinishAnimation()
	{
		// With no callback stored, finishing does nothing.
		if(callbackAnimationFinish != null)
		{
			callbackAnimationFinish();
		}
	}
}
