/*
 * White Day release variant. It fires WhiteDayEffect and, on request, reveals spriteMessage left
 * to right over a given time while moving a particle emitter along the leading edge.
 */
using UnityEngine;
using System.Collections;

public class Event06_ExtraAreaRelease_WhiteDay : Event06_ExtraAreaReleaseBase {
	public const string PREFAB_NAME = "Event06_ExtraAreaRelease_WhiteDay";
	
	public UISprite spriteMessage;
	
	public Transform messageEffectPositioner;
	public ParticleEmitter messageEffectEmitter;

	private float timer;

	
	// 初期化
	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
		animator.SetTrigger("WhiteDayEffect");
	}
	
	
	public void OnAppearMessageEffect(float in_time) {
		timer = 0;
		StartCoroutine("AppearMessageEffect", in_time);
	}
	
	
	private IEnumerator AppearMessageEffect(float in_time) {
		float length = spriteMessage.transform.localScale.x;
		float baseEffectPosX = messageEffectPositioner.localPosition.x;
		
		messageEffectEmitter.emit = true;
		
		while(timer < in_time) {
			timer += Time.deltaTime;
			// Fill follows elapsed time; for example, with in_time 2 s, at 1 s the fill is 0.5 and
			// the positioner sits at base x plus half the sprite width. Emission stops once the
			// fill passes 0.94.
			float displayAmount = 1.0f / in_time * timer;
			spriteMessage.fillAmount = displayAmount;
			Vector3 pos = Vector3.zero;
			pos.x = baseEffectPosX + (displayAmount * length);
			messageEffectPositioner.localPosition = pos;
			if(displayAmount > 0.94f) {
				messageEffectEmitter.emit = false;
			}
			
			yield return null;
		}
		// Snaps to the end state because the last frame rarely lands exactly on in_time. An
		// in_time of 0 skips the loop and jumps straight here.
		spriteMessage.fillAmount = 1.0f;
		messageEffectPositioner.localPosition = new Vector3(baseEffectPosX + length, 0, 0);
		
		messageEffectEmitter.emit = false;
	}
}
