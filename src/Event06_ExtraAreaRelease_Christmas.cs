/*
 * Christmas release variant. It fires ExtraReleaseEffect and exposes handlers that pause and
 * resume the trail particles and, at mid-effect, switch on the confetti emitter.
 */
using UnityEngine;

public class Event06_ExtraAreaRelease_Christmas : Event06_ExtraAreaReleaseBase {
	public const string PREFAB_NAME = "Event06_ExtraAreaRelease_Christmas";
	
	public ParticleEmitter particleSantaLocus = null;
	public ParticleEmitter particleEmitter = null;

	// 初期化
	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
		
		animator.SetTrigger("ExtraReleaseEffect");
	}
	
	// サンタ軌跡パーティクル停止
	public void OnParticalSantaLocusStop() {
		particleSantaLocus.emit = false;
	}
	
	// サンタ軌跡パーティクル再開
	public void OnParticalSantaLocusResume() {
		particleSantaLocus.emit = true;
	}
	
	// エフェクト中間時コールバック
	public void OnAnimationMiddle() {
		if(particleEmitter != null) {
			// 紙吹雪を発生（パーティクル寿命後に破壊）
			particleEmitter.gameObject.SetActive(true);
			// Destroyed after maxEnergy seconds, the longest particle lifetime, so emitted
			// particles can finish.
			Destroy(particleEmitter.gameObject, particleEmitter.maxEnergy);
		}
	}
}
