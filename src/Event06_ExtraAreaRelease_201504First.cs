/*
 * Release variant that fires the PlayEffect trigger and, after a 0.1 s delay, starts the effect
 * BGM looping; everything else comes from the base class.
 */
using UnityEngine;
using System.Collections;

public class Event06_ExtraAreaRelease_201504First : Event06_ExtraAreaReleaseBase {
	public const string PREFAB_NAME = "Event06_ExtraAreaRelease_201504First";
	
	// 初期化
	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
		animator.SetTrigger("PlayEffect");
		StartCoroutine("StartBGM");
	}
	

	private IEnumerator StartBGM() {
		yield return new WaitForSeconds(0.1f);
		OnPlayBGM(true);
	}
}
