using System.Collections;
using UnityEngine;

/// <summary>
/// The boss meter of an event's result (percent): it moves from the value before the play to the
/// value now. A runaway meter fills up first and falls back to the value now.
/// </summary>
public class EventBossMeter : MonoBehaviour
{
	const float MOVE_TIME = 1f;

	public enum AnimationType
	{
		NORMAL = 0,
		RUNAWAY = 1,
	}

	public UILabel labelTitle;
	public UILabel labelMeter;
	public UISprite spriteMeter;

	public bool isAnimationFinished;

	float fromValue;
	float toValue;
	AnimationType animationType;

	public void SetActive(float in_before, float in_current, AnimationType in_type, string in_title)
	{
		fromValue = in_before;
		toValue = in_current;
		animationType = in_type;
		labelTitle.text = in_title;
		isAnimationFinished = false;
		SetMeter(in_before);
	}

	/// <summary>
	/// Shows the value's text only, the meter left as it is.
	/// </summary>
	public void SetMeterTextOnly(float in_value)
	{
		labelMeter.text = Mathf.FloorToInt(in_value) + "%";
	}

	public void Play()
	{
		StartCoroutine(MoveMeter());
	}

	IEnumerator MoveMeter()
	{
		if (animationType == AnimationType.RUNAWAY) {
			yield return Move(fromValue, 100f);
			yield return Move(100f, toValue);
		} else {
			yield return Move(fromValue, toValue);
		}
		isAnimationFinished = true;
	}

	IEnumerator Move(float in_from, float in_to)
	{
		for (float time = 0f; time < MOVE_TIME; time += Time.deltaTime) {
			SetMeter(Mathf.Lerp(in_from, in_to, time / MOVE_TIME));
			yield return null;
		}
		SetMeter(in_to);
	}

	void SetMeter(float in_value)
	{
		spriteMeter.fillAmount = in_value / 100f;
		SetMeterTextOnly(in_value);
	}
}
