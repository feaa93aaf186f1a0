/*
 * Runs the multi-phase super gacha presentation, where four phase parents are shown one at a time
 * and an effect-pattern array picks branch visuals. A public Prepare overload records single or
 * ten-card draw type, then the private Prepare uses it and arrEffectPattern to activate the
 * phase-2 and phase-4 variants and the fairy. StartAnimation hides header and footer and plays the
 * first clip; SwitchAnimation then receives each next phase number to swap parents and clips,
 * while OnPushSkip jumps straight to the phase-4 wait state. The result button moves from all-open
 * to OK, and OK shows an obtained-item modal when the list is non-empty before FinishAnimation
 * restores the header and footer and runs the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SuperGachaAnimator : common_Controller
{
	public static readonly string PREFAB_SUPER_GACHA_ANIMATOR = "SuperGachaAnimator";

	[SerializeField] private GameObject objPhase1;
	[SerializeField] private Animation animation;
	[SerializeField] private ParticleSystem particleFairy;
	[SerializeField] private GameObject objFairy;
	[SerializeField] private GameObject objCameraFlash;
	/// <summary>
	/// Indexed by STATUS values 0 to 3, so it needs at least four entries.
	/// </summary>
	[SerializeField] private GameObject[] arrObjPhaseParent;
	[SerializeField] private GameObject[] arrObjPhase2;	//2層分岐
	[SerializeField] private GameObject[] arrObjPhase4;
	[SerializeField] private SuperGachaCardAnimationManager gachaCardAnimationMgr;

	[Header("アニメーションファイル"),SerializeField]
	private AnimationClip[] arrAnimationClip;

	/// <summary>
	/// Values index arrAnimationClip; SwitchAnimation also casts the phase number it receives to
	/// this enum.
	/// </summary>
	private enum ANIMATIONS
	{
		PHASE_01_01,    //抽選開始
		PHASE_02_01,	//1層
		PHASE_02_02,	//2層
		PHASE_03_01,
		PHASE_04_01,
		PHASE_04_01_WAIT,
		PHASE_04_02,
	}

	private enum BRANCH
	{
		FIRST = 1,
		SECOND,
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

	private enum STATUS{
		PHASE_1,
		PHASE_2,
		PHASE_3,
		PHASE_4
	}

	//2層トリガーの値1.classなら1		2.functionなら2
	private int firstBranchTriggerValue;
	private const int GACHA_SINGLE = 1;
	private const int GACHA_TEN = 2;

	private int gachaDropTriggerValue;
	private System.Action callbackAnimationFinish;

	//演出状態
	private BTN_STATUS btnResultStatus = BTN_STATUS.ALL_OPEN;

	private bool isPushedAllOpen = false;
	private bool isPushedOK = false;

	//単発ガチャ時のカード取得情報
	//単発ポン演出に使用
	private GetCardInfo getCardInfo;
	/// <summary>
	/// OnOK reads its Count to decide whether to show the item modal.
	/// </summary>
	private List<SuperGachaResultGetItemData> getItemList;
	[Header("単発ガチャスキップ関連"), SerializeField]
	private Transform trGetBromide;
	[SerializeField] private SuperGachaNewIconAnimation animationNew;
	[SerializeField] private Transform trNewIcon;
	
	[Header("単発ガチャ用カードタップ検知"), SerializeField]
	private SuperGachaCardAnimationUnit singleGachaCardAnimationUnit;

	[Header("10連リソース取得時のアクション防止用"),SerializeField]
	private BoxCollider boxCollider;

	[Header("スキップボタン"), SerializeField]
	private GameObject objSkipButton;

	#region SE
	//1と2の分岐が無い場合は再生しない
	[SerializeField] private AudioClip seAppearFairy;
	
	//全めくり時はURの有無でSE発生ロジックを変更するためフィールド無し
	[SerializeField] private AudioClip seTapUR;
	[SerializeField] private AudioClip seTapNormal;
	//カードめくり時は共通
	[SerializeField] private AudioClip seTapOK;
	#endregion

	public void Prepare(int drop, int[] arrEffectPattern, List<SuperGachaResultGetItemData> getItemList
	                    , GetCardInfo getCardInfo
	                    , Texture2D cardTexture)
	{
		// Must be set before the private Prepare runs, since that method reads it to choose the
		// phase-4 variant.
		gachaDropTriggerValue = GACHA_SINGLE;
		this.getItemList = getItemList;
		this.getCardInfo = getCardInfo;

		Prepare(drop, arrEffectPattern);

		objCameraFlash.SetActive(false);

		Sprite cardSprite = Sprite.Create(cardTexture
		                                  , new Rect(0, 0, cardTexture.width, cardTexture.height)
		                                  , new Vector2(0.5f, 0.5f));

		sprCardSingle.sprite = cardSprite;
	}

	public void Prepare(int drop, int[] arrEffectPattern, List<SuperGachaResultGetItemData> getItemList
	                    , List<GetCardInfo> getCardList
	                    , System.Action callbackInitialized)
	{
		gachaDropTriggerValue = GACHA_TEN;
		this.getItemList = getItemList;

		Prepare(drop, arrEffectPattern);

		objCameraFlash.SetActive(true);
		// Both card-manager callbacks switch the button to OK.
		gachaCardAnimationMgr.Init(getCardList, callbackInitialized, ActivateObjectBtnOK, ActivateObjectBtnOK);
	}

	private void Prepare(int drop, int[] arrEffectPattern)
	{
		//2層
		bool isFunction = arrEffectPattern[(int)STATUS.PHASE_1].Equals((int)BRANCH.SECOND);
		firstBranchTriggerValue = isFunction ? GACHA_TEN : GACHA_SINGLE;

		//2層分岐演出
		int index = firstBranchTriggerValue - 1;
		for(int i = 0; i < arrObjPhase2.Length; i++)
		{
			arrObjPhase2[i].SetActive(i.Equals(index));
		}

		//妖精演出
		bool isFairy = arrEffectPattern[(int)STATUS.PHASE_2].Equals((int)BRANCH.SECOND);
		objFairy.SetActive(isFairy);
		
		//4層分岐演出
		int index4 = gachaDropTriggerValue - 1;
		for(int i = 0; i < arrObjPhase4.Length; i++)
		{
			arrObjPhase4[i].SetActive(i.Equals(index4));
		}
	}

	//ボックスコライダーのオン/オフ スキップ防止
	public void SetEnableBoxCollider(bool isEnable, bool isDelete = false)
	{
		// The footer calls run before the null check, so they still happen after the collider has
		// been destroyed.
		if(isEnable)
		{
			ObjectManager.Instance.sceneCon.DisableFooterButtons(false);
		}
		else
		{
			ObjectManager.Instance.sceneCon.ActiveFooterButtons(true);
		}

		if(boxCollider == null)
		{
			return;
		}

		boxCollider.enabled = isEnable;

		if(isDelete)
		{
			//スキップ防止しないアップデートが入ったら、スキップ可能になるから削除
			Utility.DestroyObj(boxCollider.gameObject);
		}
	}

	/// <summary>
	/// スライド時にアニメーションを開始する
	/// </summary>
	public void StartAnimation(System.Action callbackAnimationFinish)
	{
		this.callbackAnimationFinish = callbackAnimationFinish;

		objPhase1.SetActive(true);
		// Header and footer stay hidden until FinishAnimation shows them again.
		ObjectManager.Instance.sceneCon.TourHeader_Hide(false);
		ObjectManager.Instance.sceneCon.Fooder_Hide();
		Play(ANIMATIONS.PHASE_01_01, true);
	}

	/// <summary>
	/// 演出中に別メニューに行けると、再開できない
	/// </summary>
	public void DeleteBoxCollider()
	{
		// Disabling through SetEnableBoxCollider also reactivates the footer buttons before the
		// collider is removed.
		SetEnableBoxCollider(false, true);
		objSkipButton.SetActive(true);
	}

	/// <summary>
	/// SE強制切断対応
	/// </summary>
	public void PlayAppearFairySE()
	{
		// The fairy sound plays only when Prepare activated the fairy object.
		if(!objFairy.activeSelf)
		{
			return;
		}
		playSE(seAppearFairy);
	}
	
	/// <summary>
	/// Layerで最前面に出ている演出の停止したい演出タイミングを検知して切り替える
	/// </summary>
	public void SwitchAnimation(int nextPhase)
	{
		if(nextPhase.Equals((int)STATUS.PHASE_2))
		{
			arrObjPhaseParent[(int)STATUS.PHASE_1].SetActive(false);
			arrObjPhaseParent[(int)STATUS.PHASE_2].SetActive(true);

			//妖精演出
			ANIMATIONS animation = (ANIMATIONS)nextPhase;
			// (int)STATUS.PHASE_3 is 2, the same value as GACHA_TEN, so a second-branch pattern
			// plays PHASE_02_02 instead of PHASE_02_01.
			if(firstBranchTriggerValue.Equals((int)STATUS.PHASE_3))
			{
				animation = ANIMATIONS.PHASE_02_02;
			}
			Play(animation, true);
		}
		else if(nextPhase.Equals((int)ANIMATIONS.PHASE_04_01))
		{
			arrObjPhaseParent[(int)STATUS.PHASE_3].SetActive(false);
			arrObjPhaseParent[(int)STATUS.PHASE_4].SetActive(true);

			if(gachaDropTriggerValue.Equals(GACHA_SINGLE))
			{
				Play(ANIMATIONS.PHASE_04_01, true);
			}
			else
			{
				objLoopCloudGachaTen.SetActive(true);
				loopCloud.Init();
				Play(ANIMATIONS.PHASE_04_02, true);
			}
		}
		else
		{
			// Any other value, such as 3 for PHASE_03_01, hides parent 1, shows parent 2 and plays
			// the clip at that index.
			arrObjPhaseParent[(int)STATUS.PHASE_2].SetActive(false);
			arrObjPhaseParent[(int)STATUS.PHASE_3].SetActive(true);
			Play((ANIMATIONS)nextPhase, true);
		}
	}

	/// <summary>
	/// タイミング合わせのカードの強制位置固定
	/// </summary>
	public void SwitchSyncLayerAnimationGachaSingleWait()
	{
		//ここでシャイン演出もつける
		objLoopShineGachaSingle.SetActive(true);

		ActivateObjectBtnOK();

		singleGachaCardAnimationUnit.InitSingleGacha(getCardInfo);
		// Loop wrap mode keeps the single wait clip repeating until the presentation ends.
		Play(ANIMATIONS.PHASE_04_01_WAIT, true, WrapMode.Loop);

		loopShine.Init();
	}

	/// <summary>
	/// 強制位置固定
	/// </summary>
	public void SwitchSyncLayerAnimationGachaTenWait()
	{
		//出現演出を消して、調整済みの位置で起動する	
		objAppearGachaTen.SetActive(false);
		objWaitGachaTen.SetActive(true);

		//シャイン演出
		objLoopShineGachaTen.SetActive(true);
		gachaCardAnimationMgr.StartWaitAnimation();

		// Ten draws return to ALL_OPEN so the first press flips every card.
		btnResultStatus = BTN_STATUS.ALL_OPEN;
		SetButtonText();

		// Only the shine loop starts here; SwitchAnimation and OnPushSkip start the cloud loop
		// before the ten-card wait is reached.
		loopShine.Init();
	}

	/// <summary>
	/// 演出切り替え
	/// </summary>
	private void Play(ANIMATIONS animation
	                  , bool isReset, WrapMode wrapMode = WrapMode.Once)
	{
		if(isReset)
		{
			this.animation.Stop();
		}

		string animName = arrAnimationClip[(int)animation].name;
		this.animation.Play(animName);
		// Layer and wrap mode are applied right after Play; the default wrap mode is Once.
		this.animation[animName].layer = 1;
		this.animation[animName].wrapMode = wrapMode;
	}

	/// <summary>
	/// 演出関連
	/// パーティクルスイッチ
	/// </summary>
	//Play
	public void PlayParticleFairy()
	{
		// Does nothing when no particle system is assigned.
		if(particleFairy != null)
		{
			particleFairy.Play();
		}
	}
	//Stop
	public void StopParticleFairy()
	{
		if(particleFairy != null)
		{
			particleFairy.Stop();
		}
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

	public void UnActivateSkipButton()
	{
		objSkipButton.SetActive(false);
	}

	private void OnPushSkip()
	{
		//スキップする
		objSkipButton.SetActive(false);

		//進行中のSEの再生を終わらせる
		StopPlaySeAll();

		//現在の出現演出を止める 停止地点毎、待機演出モーションを再生する
		animation.Stop();

		arrObjPhaseParent[(int)STATUS.PHASE_1].SetActive(false);
		arrObjPhaseParent[(int)STATUS.PHASE_2].SetActive(false);
		arrObjPhaseParent[(int)STATUS.PHASE_3].SetActive(false);
		arrObjPhaseParent[(int)STATUS.PHASE_4].SetActive(true);

		if(gachaDropTriggerValue.Equals(GACHA_SINGLE))
		{
			// Scale snapping comes before the wait setup so the card and icon start in their final
			// size.
			SkipGachaSingle();
			SwitchSyncLayerAnimationGachaSingleWait();
		}
		else
		{
			objLoopCloudGachaTen.SetActive(true);
			loopCloud.Init();
			SwitchSyncLayerAnimationGachaTenWait();
		}
	}

	private void SkipGachaSingle()
	{
		trGetBromide.localScale = new Vector3(0.63f, 0.63f);
		if(getCardInfo.newFlg)
		{
			trNewIcon.localScale = Vector3.one;
			animationNew.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// ボタンタップ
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

	public void ActivateObjectBtnOK()
	{
		btnResultStatus = BTN_STATUS.OK;
		SetButtonText();
	}

	private void SetButtonText()
	{
		if(!objBtn.activeSelf)
		{
			objBtn.SetActive(true);
		}

		string text = btnResultStatus.Equals(BTN_STATUS.ALL_OPEN)
						? "一気にめくる！"
						: "OK";
		lblBtn.text = text;

		if(!btnResultStatus.Equals(BTN_STATUS.ALL_OPEN))
		{
			// Once the button reads OK, the Android back button calls OnPush, so it acts like
			// pressing OK; OnOK clears this again.
			ObjectManager.androidBackButtonHandler.SetCallbackButtonPageAndroidOS(OnPush);
		}
	}

	/// <summary>
	/// 全めくり演出開始
	/// </summary>
	private void OnAllOpen()
	{
		if(isPushedAllOpen)
		{
			return;
		}
		isPushedAllOpen = true;

		PlayTapSE(true);

		ActivateObjectBtnOK();
		gachaCardAnimationMgr.AllOpen();
	}

	/// <summary>
	/// リザルトへ遷移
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

		ObjectManager.androidBackButtonHandler.SetCallbackButtonPageAndroidOS(null);
		// With items, the modal is created under MainAnchor and given FinishAnimation as its
		// callback, so finishing waits for the modal; with none, finishing happens at once.
		if(!getItemList.Count.Equals(0))
		{
			GameObject objGetItem = InstantiateObjects("Prefabs/3_GachaItems/Renewal/SuperGacha/"
			                                           , SuperGachaResultGetItemModalController.PREFAB_SUPER_GACHA_RESULT_GET_ITEM_MODAL
			                                           , ObjectManager.Instance.MainAnchor);
			SuperGachaResultGetItemModalController resultGetItemCon = objGetItem.GetComponent<SuperGachaResultGetItemModalController>();
			resultGetItemCon.Init(getItemList, new System.Action(FinishAnimation));
		}
		else
		{
			FinishAnimation();
		}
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
	/// 演出終了時の処理
	/// </summary>
	public void FinishAnimation()
	{
		//ヘッダーを表示します
		ObjectManager.Instance.sceneCon.TourHeader_Appear(true);
		ObjectManager.Instance.sceneCon.Fooder_Appear();

		//スキップ防止の解除は、次へ遷移する処理の中で消えてしまったので、使えません
		if(callbackAnimationFinish != null)
		{
			callbackAnimationFinish();
		}
	}
}
