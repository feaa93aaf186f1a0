/*
 * Holds the textures, icons and scale tween shared by normal and extra area pages. SetIcon shows
 * the clear icon only for cleared areas, and OpenAnimation starts the tween when one is assigned.
 */
using UnityEngine;

public class Event06_AreaSliderEntityBase : FloorEventAreaSliderEntity {

	public UITexture textureBack = null;
	public UITexture texturePlay = null;

	public GameObject objectPlayIcon = null;
	public GameObject objectAreaClearIcon = null;

	public TweenScale tweenScale = null;


	// アイコンの設定
	protected void SetIcon() {
		objectPlayIcon.SetActive(true);

		bool isClear = eventAreaInfo.isClear;
		objectAreaClearIcon.SetActive(isClear);
	}

	// エリア開放演出の再生
	public void OpenAnimation() {
		if(tweenScale != null) {
			tweenScale.enabled = true;
		}
	}

	/// <summary>
	/// Normal pages have nothing to do when an effect ends; the extra page overrides this.
	/// </summary>
	protected override void OnExtraEffectFinished() {

	}
}
