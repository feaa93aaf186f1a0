/*
 * Base class for the extra-area release effects. SetActive stops the current music and stores the
 * finish callback, banner and mode. The animation-end handler restarts the BGM, fires the callback
 * and destroys the effect object. OnPlayBGM and OnPlaySe play assigned clips, ignoring a missing
 * BGM or an SE index at or past the array end.
 */
using UnityEngine;

public class Event06_ExtraAreaReleaseBase : common_Controller {

	public AudioClip effectBgm = null;
	public AudioClip[] effectSeArray = null;
	public Animator animator = null;
	
	protected System.Action onEffectFinished;
	protected int eventTypeMode;
	protected EventBannerInfo eventBannerInfo;

	// 初期化
	public virtual void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		stopMusic();
		onEffectFinished = in_onEffectFinished;
		eventBannerInfo = in_eventBannerInfo;
		eventTypeMode = in_eventTypeMode;
	}
	
	// アニメーション終了イベント
	public void OnAnimationFinished() {
		playBGM();

		if(onEffectFinished != null) {
			onEffectFinished();
		}
		Utility.DestroyObj(gameObject);
	}

	public void OnPlayBGM(bool in_isLoop) {
		if(effectBgm != null) {
			playBGM(effectBgm, in_isLoop);
		}
	}
	
	public void OnPlaySe(int in_seIndex) {
		if(effectSeArray != null && in_seIndex < effectSeArray.Length) {
			playSE(effectSeArray[in_seIndex]);
		}
	}
}
