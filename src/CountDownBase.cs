using System;
using UnityEngine;

/// <summary>
/// A banner counting down to a time: the time left (hh:mm:ss) shows on lblCountDown; at the time
/// the info text turns to the count-over text and the end callback gets it.
/// </summary>
public class CountDownBase : common_Controller
{
	public UISprite spriteBg;
	public UILabel lblInfoText;
	public UILabel lblCountDown;

	DateTime limitTime;
	string countOverText;
	Action<string> callbackEnd;
	bool counting;

	public void SetActive(DateTime in_limitTime, string in_countOverText, Action<string> in_callbackEnd = null)
	{
		limitTime = in_limitTime;
		countOverText = in_countOverText;
		callbackEnd = in_callbackEnd;
		counting = true;
		UpdateCount();
	}

	void Update()
	{
		if (counting) UpdateCount();
	}

	void UpdateCount()
	{
		TimeSpan left = Utility.GetTimeLimit(limitTime);
		if (left.TotalSeconds > 0)
		{
			lblCountDown.text = Utility.formatTimeString(left, "{0}:{1}:{2}", Utility.FormatDateReplaceOption.hms00);
			return;
		}
		counting = false;
		lblCountDown.text = string.Empty;
		lblInfoText.text = countOverText;
		if (callbackEnd != null) callbackEnd(countOverText);
	}

	/// <summary>
	/// The banner is shown.
	/// </summary>
	public bool isView;

	protected bool isCountTimer
	{
		get { return counting; }
	}

	protected void CountDown()
	{
		UpdateCount();
	}
}
