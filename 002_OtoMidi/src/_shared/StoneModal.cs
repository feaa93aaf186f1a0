/*
 * The stone shop window (prefab C_CommonItems/modal/31_MagicStone): opened where stones run
 * short; in_callback runs when it closes.
 */
using System;

public class StoneModal : common_Controller
{
	private Action callbackFinish;

	public void SetActive(Action in_callback)
	{
		callbackFinish = in_callback;
		onModal_Appear();
	}

	public void OnClose()
	{
		onModal_Hide();
		if (callbackFinish != null) callbackFinish();
	}
}
