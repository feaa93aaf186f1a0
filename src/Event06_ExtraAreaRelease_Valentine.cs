/*
 * Valentine release variant: it only fires the ValentineEffect trigger, and audio, callback and
 * cleanup come from the base class.
 */
using UnityEngine;

public class Event06_ExtraAreaRelease_Valentine : Event06_ExtraAreaReleaseBase {
	public const string PREFAB_NAME = "Event06_ExtraAreaRelease_Valentine";
	
	// 初期化
	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
		animator.SetTrigger("ValentineEffect");
	}
}
