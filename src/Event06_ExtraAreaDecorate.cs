/*
 * Shows one decoration image for a cleared normal area on the extra page. SetActive stores the
 * callback and depth, then loads extra_area_decorate_ plus the area id. When the image arrives and
 * the area's CLEAR effect is pending, the image starts nearly transparent and a coroutine fades it
 * in, then reports completion. Otherwise the image appears at once and never calls back.
 */
using System.Collections;
using UnityEngine;

public class Event06_ExtraAreaDecorate : common_Controller {

	// 生成するプレファブ名
	public const string PREFAB_NAME = "Event06_ExtraAreaDecorate";

	public UITexture texture = null;
	public TweenAlpha tweenAlpha = null;

	private EventAreaInfo eventAreaInfo;
	private System.Action onEffectFinished;

	public void SetActive(
		EventAreaInfo in_eventAreaInfo,
		EventBannerInfo in_eventBannerInfo,
		int in_depth,
		System.Action in_onEffectFinished
	) {
		eventAreaInfo = in_eventAreaInfo;
		onEffectFinished = in_onEffectFinished;
		texture.depth = in_depth;

				// イベント背景画像の取得
		string imageName = "extra_area_decorate_" + in_eventAreaInfo.event_area_id.ToString() + ".png";
		getImageData(in_eventBannerInfo.GetFilePath(), imageName, in_eventBannerInfo.version_id);
	}

	public override void setImageData(Texture2D img) {
		texture.mainTexture = img;
		texture.MakePixelPerfect();

		if(eventAreaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.CLEAR)) {
			texture.alpha = 0.01f;
			// Started by name, so renaming DisplayEffect breaks it without a compile error.
			StartCoroutine("DisplayEffect");
		}
	}

	/// <summary>
	/// The total wait is 2.5 s plus the tween duration; for example, a 0.5 s fade gives 3.0 s
	/// before the callback.
	/// </summary>
	private IEnumerator DisplayEffect() {
		yield return new WaitForSeconds(1.5f);

		float effectTime = tweenAlpha.duration;
		tweenAlpha.Reset();
		tweenAlpha.enabled = true;
		yield return new WaitForSeconds(effectTime);

		yield return new WaitForSeconds(1.0f);

		if(onEffectFinished != null) {
			onEffectFinished();
		}
	}
}
