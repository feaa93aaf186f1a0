using UnityEngine;

/// <summary>
/// A screen-wide shade over the page: FadeOut darkens it to an alpha, FadeIn clears it, each over
/// a time; with in_isHide the shade goes away when the fade ends. SetDepth puts it above the
/// widgets of lower depth.
/// </summary>
public class EventFade : common_Controller
{
	public UIWidget fadeWidget;

	bool isHideEnd;

	public void SetActive()
	{
		fadeWidget.alpha = 0f;
		gameObject.SetActive(true);
	}

	public void SetDepth(int in_depth)
	{
		fadeWidget.depth = in_depth;
	}

	public void FadeOut(float in_time, float in_alpha, bool in_isHide)
	{
		Fade(in_time, in_alpha, in_isHide);
	}

	public void FadeIn(float in_time, float in_alpha, bool in_isHide)
	{
		Fade(in_time, in_alpha, in_isHide);
	}

	void Fade(float in_time, float in_alpha, bool in_isHide)
	{
		isHideEnd = in_isHide;
		gameObject.SetActive(true);
		TweenAlpha tween = Utility.GetOrAddComponent<TweenAlpha>(fadeWidget.transform);
		tween.from = fadeWidget.alpha;
		tween.to = in_alpha;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFadeEnd";
		UITweener.Begin<TweenAlpha>(fadeWidget.gameObject, in_time);
	}

	void OnFadeEnd()
	{
		if (isHideEnd) gameObject.SetActive(false);
	}

	public void SetPositionZ(float in_z)
	{
		transform.SetLocalPositionZ(in_z);
	}

	/// <summary>
	/// Fades from the alpha in_from to in_to.
	/// </summary>
	public void FadeOut(float in_time, float in_from, float in_to, bool in_isHide)
	{
		fadeWidget.alpha = in_from;
		Fade(in_time, in_to, in_isHide);
	}

	public void FadeIn(float in_time, float in_from, float in_to, bool in_isHide)
	{
		fadeWidget.alpha = in_from;
		Fade(in_time, in_to, in_isHide);
	}

	/// <summary>
	/// The shade's collider: while it is on, the page under the shade takes no touch.
	/// </summary>
	public BoxCollider wall;

	public void SetWall(bool in_isWall)
	{
		wall.enabled = in_isWall;
	}
}
