/*
 * Runs the love-gacha presentation. SetActive hides the picture at zero scale, hides the header
 * and footer, and starts the BGM. Two flags gate the ending. One is set half a second after a
 * screenshot is captured, and the other is set by SetTriggerFinishAnimation. Update waits for both
 * flags and a mouse release, then restores the header and footer, runs the callback and destroys
 * this object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 愛ガチャの演出を管理
/// </summary>
public class LoveGachaAnimator  : common_Controller
{
	// 1枚絵
	[SerializeField]
	private UITexture bromideBaseTexture;

	[SerializeField]
	private AudioClip gachaBGM;

	[SerializeField]
	private AudioClip[] gachaSE;

	// コールバック
	private System.Action callbackFinishAnimation;
	private bool animeFinishFlag;
	private bool screenSchottFlag;

	/// <summary>
	/// ガチャ演出の開始処理
	/// </summary>
	/// <param name="in_bromideTexture">愛ガチャ画像</param>
	/// <param name="in_callbackFinishAnimation">演出終了時のコールバック</param>
	public void SetActive( Texture2D in_bromideTexture, System.Action in_callbackFinishAnimation = null )
	{
		// 表示を消す
		bromideBaseTexture.transform.localScale = Vector3.zero;

		// 演出の画像設定
		bromideBaseTexture.mainTexture = in_bromideTexture;
		// Sizes the widget to the texture just assigned.
		bromideBaseTexture.MakePixelPerfect();

		// コールバック登録
		callbackFinishAnimation = in_callbackFinishAnimation;

		// ヘッダーとフッターを消す
		ObjectManager.Instance.sceneCon.TourHeader_Hide(false);
		ObjectManager.Instance.sceneCon.Fooder_Hide();

		if( gachaBGM != null ){
			// BGMの強制ボリューム切り替え
			changeVolume();
			// BGM再生
       		playBGM( gachaBGM );
		}

		// Both flags are cleared on every start so that state left from an earlier run cannot end
		// this one on the first tap.
		screenSchottFlag = false;
		animeFinishFlag = false;

	}

	/// <summary>
	/// 最終画面のスクリーンショット撮影を開始する
	/// </summary>
	public void SetTriggerScreenSchott()
	{
		// The capture runs as a coroutine so the half-second wait does not block the caller.
		StartCoroutine(FinishAnimation());
	}

	/// <summary>
	/// 最終画面のスクリーンショットとる
	/// </summary>
	public IEnumerator FinishAnimation()
	{
		// スクリーンショット
		WebController.CaptureSS( WebController.SS_FILE_NAME_GACHA_JPG );

		yield return new WaitForSeconds(0.5f);

		// Only after the delay does this flag allow the closing tap.
		screenSchottFlag = true;

		yield break;

	}

	/// <summary>
	/// 演出終了フラグを立てる
	/// </summary>
	public void SetTriggerFinishAnimation()
	{
		animeFinishFlag = true;
	}

	/// <summary>
	/// 指定の番号のSEを再生する
	/// </summary>
	/// <param name="in_soundID">SEの配列番号</param>
	public void PlaySE( int in_soundID )
	{
		// in_soundID must be a valid index into the gachaSE array set in the Inspector, otherwise
		// the array access throws.
		playSE( gachaSE[in_soundID] );
	}


	/// <summary>
	/// 演出終了待ちが終わったときに呼ばれる関数
	/// </summary>
	public void AnimationWaitEnd()
	{

		// ヘッダーとフッターを再表示
		ObjectManager.Instance.sceneCon.TourHeader_Appear(true);
		ObjectManager.Instance.sceneCon.Fooder_Appear();

		// コールバック呼び出し
		if (callbackFinishAnimation != null)
		{
			callbackFinishAnimation();
		}

		// 自分自身の破棄
		Utility.DestroyObj( gameObject );
	}

	public void OnPushSkipButton()
	{
		// Only sets the onSkip trigger on this object's Animator; what skipping does is decided by
		// that Animator's transitions.
		GetComponent<Animator>().SetTrigger("onSkip");
	}

	void Update()
	{
		if( Input.GetMouseButtonUp(0) 
		&& animeFinishFlag 
		&& screenSchottFlag )
		{
			AnimationWaitEnd();
			// Clearing both flags stops later mouse releases from running the ending again while
			// the object is being destroyed.
			animeFinishFlag = false;
			screenSchottFlag = false;
		}
	}
}
