/*
 * New Year release variant. MODE_NEW_YEAR_02 selects the 02 animation trigger and voice set, and
 * any other mode selects the 01 ones. It also flips spriteShachoFace through frames 01 to 15 in
 * either direction. Both coroutines share the speed, timer and count fields, which the start
 * methods reset.
 */
using UnityEngine;
using System.Collections;

public class Event06_ExtraAreaRelease_NewYear : Event06_ExtraAreaReleaseBase {
	public const string PREFAB_NAME = "Event06_ExtraAreaRelease_NewYear";
	
	private const string SHACHO_FACE_BASE_NAME = "event06_shacho_face";
	private const int SHACHO_FACE_ANIMATION_NUM = 15;
	
	public AudioClip[] effectVoice01 = null;
	public AudioClip[] effectVoice02 = null;

	public UISprite spriteShachoFace = null;

	private float shachoFaceAnimationSpeed;
	private float shachoFaceAnimationTimer;
	private int shachoFaceAnimationCount;
	
	// 初期化
	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
		
		// 社長の顔を初期状態にする
		spriteShachoFace.spriteName = "event06_shacho_face01";

		if(eventTypeMode == Event06_PageController.MODE_NEW_YEAR_02) {
			// 再演出
			animator.SetTrigger("NewYearEffect02");
		} else {
			// 正月演出
			animator.SetTrigger("NewYearEffect01");
		}
		StartCoroutine("StartBGM");
	}
	

	private IEnumerator StartBGM() {
		yield return new WaitForSeconds(0.1f);
		OnPlayBGM(true);
	}
	
	public void OnPlayVoice(int in_seIndex) {
		AudioClip[] effectVoiceArray = null;
		if(eventTypeMode == Event06_PageController.MODE_NEW_YEAR_02) {
			// 再演出
			effectVoiceArray = effectVoice02;
		} else {
			// 正月演出
			effectVoiceArray = effectVoice01;
		}
		// Voice indices at or past the end of the chosen array are ignored.
		if(effectVoiceArray != null && in_seIndex < effectVoiceArray.Length) {
			playSE(effectVoiceArray[in_seIndex]);
		}
	}
	
	public void OnStartShachoFaceAnimation_Down(float in_speed) {
		shachoFaceAnimationSpeed = in_speed;
		shachoFaceAnimationTimer = 0;
		shachoFaceAnimationCount = 1;
		spriteShachoFace.spriteName = "event06_shacho_face01";
		StartCoroutine("ShachoFaceAnimation_Down");
	}
	
	public void OnStartShachoFaceAnimation_Up(float in_speed) {
		shachoFaceAnimationSpeed = in_speed;
		shachoFaceAnimationTimer = 0;
		shachoFaceAnimationCount = SHACHO_FACE_ANIMATION_NUM;
		spriteShachoFace.spriteName = SHACHO_FACE_BASE_NAME + SHACHO_FACE_ANIMATION_NUM.ToString();
		StartCoroutine("ShachoFaceAnimation_Up");
	}

	
	/// <summary>
	/// Advances one frame each time the accumulated time passes in_speed, discarding the overshoot.
	/// At 60 fps with a speed of 0.08, each step takes 5 frames, so going from 01 to 15 takes 70
	/// frames, about 1.17 s.
	/// </summary>
	private IEnumerator ShachoFaceAnimation_Down() {
		while(shachoFaceAnimationCount < SHACHO_FACE_ANIMATION_NUM) {
			shachoFaceAnimationTimer += Time.deltaTime;
			if(shachoFaceAnimationTimer > shachoFaceAnimationSpeed) {
				shachoFaceAnimationTimer = 0;
				shachoFaceAnimationCount++;
				// The two-digit padding builds names like event06_shacho_face07 for count 7.
				string indexText = shachoFaceAnimationCount.ToString().PadLeft(2, '0');
				spriteShachoFace.spriteName = SHACHO_FACE_BASE_NAME + indexText;
			}
			yield return null;
		}
	}
	
	
	private IEnumerator ShachoFaceAnimation_Up() {
		// Mirror of the downward run, stepping from 15 back to 01.
		while(shachoFaceAnimationCount > 1) {
			shachoFaceAnimationTimer += Time.deltaTime;
			if(shachoFaceAnimationTimer > shachoFaceAnimationSpeed) {
				shachoFaceAnimationTimer = 0;
				shachoFaceAnimationCount--;
				string indexText = shachoFaceAnimationCount.ToString().PadLeft(2, '0');
				spriteShachoFace.spriteName = SHACHO_FACE_BASE_NAME + indexText;
			}
			yield return null;
		}
	}
}
