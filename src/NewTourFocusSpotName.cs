/*
 * Shows a spot's name label on a background strip under its icon, and fades both between dimmed
 * and active alpha when focus changes. SetActive must run first to bind the icon and size the
 * strip; SetFocus then starts alpha tweens through SetTweenAlpha.
 */
using UnityEngine;

public class NewTourFocusSpotName : SBRBehaviour {

	public UILabel labelSpotName;
	public UITexture textureBackground;

	private NewTourSpotIcon spotIcon;
	private bool isFocus = false;
	private bool isSetActive = false;

	public float nameActiveAlpha = 1.0f;
	public float nameDisableAlpha = 0.6f;

	public float backActiveAlpha = 0.7f;
	public float backDisableAlpha = 0.4f;

	public float alphaDuration = 0.2f;

	public void SetActive(NewTourSpotIcon in_spotIcon){
		// The setup runs only once per instance, so later calls with another icon are ignored.
		if (isSetActive == false) {
			isSetActive = true;
			spotIcon = in_spotIcon;
			labelSpotName.text = spotIcon.name;
			isFocus = false;
			labelSpotName.alpha = nameDisableAlpha;
			textureBackground.alpha = backDisableAlpha;
			Bounds spotIconBounds = NGUIMath.CalculateRelativeWidgetBounds (spotIcon.transform);
			Vector3 pos = Vector3.zero;
			// Places the label half the icon's bound height below this object's parent origin.
			pos.y -= spotIconBounds.size.y / 2.0f;
			transform.localPosition = pos;

			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(labelSpotName.transform);
			Vector3 scaleSpotNameBG = bounds.size;
			scaleSpotNameBG.x *= labelSpotName.transform.localScale.x;
			// The background takes the label's scaled size plus 4 units of width. For example, a
			// 60-wide label at scale 2 gives a strip 124 wide.
			scaleSpotNameBG.x += 4;
			scaleSpotNameBG.y *= labelSpotName.transform.localScale.y;
			scaleSpotNameBG.z = 1;

			textureBackground.transform.localScale = scaleSpotNameBG;
		}
	}

	/**
	 * スポットにフォーカスされている状態を設定.
	 */
	public void SetFocus(bool in_isFocus){
		// Tweens start only on a real change, so repeated calls with the same value do not restart
		// the fade.
		if (isFocus != in_isFocus) {
			isFocus = in_isFocus;

			if(isFocus == true){
				SetTweenAlpha(labelSpotName, nameActiveAlpha);
				SetTweenAlpha(textureBackground, backActiveAlpha);
			}else{
				SetTweenAlpha(labelSpotName, nameDisableAlpha);
				SetTweenAlpha(textureBackground, backDisableAlpha);
			}
		}
	}

	/**
	 * 指定Widgetにアルファトゥイーンを設定.
	 */
	public void SetTweenAlpha(UIWidget in_targetWidget, float in_to){
		GameObject targetObject = in_targetWidget.gameObject;
		TweenAlpha tween = targetObject.GetComponent<TweenAlpha>();
		if (tween == null) {
			tween=targetObject.AddComponent<TweenAlpha>();
		}
		// The one tween component is reused. It is disabled, retargeted from the widget's current
		// alpha, then reset and re-enabled, so a fade already running continues smoothly from
		// where it is.
		tween.enabled = false;
		tween.from = in_targetWidget.alpha;
		tween.to = in_to;
		tween.style = UITweener.Style.Once;
		tween.method = UITweener.Method.Linear;
		tween.duration = alphaDuration;
		tween.Reset();
		tween.enabled = true;
	}
}
