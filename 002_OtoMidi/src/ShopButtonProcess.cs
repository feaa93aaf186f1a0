using System;
using UnityEngine;

/// <summary>
/// The buttons of a shop expansion window (in_type 1: friend slots): the count now and after the
/// purchase; buy answers in_select(true), close calls in_close.
/// </summary>
public class ShopButtonProcess : MonoBehaviour
{
	public UILabel labelBefore;
	public UILabel labelAfter;
	public GameObject buttons;

	private Action<bool> onSelect;
	private Action onClose;

	public void SetActive(int in_type, int in_before, int in_after, Action<bool> in_select, Action in_close)
	{
		labelBefore.text = in_before.ToString();
		labelAfter.text = in_after.ToString();
		onSelect = in_select;
		onClose = in_close;
	}

	/// <summary>
	/// The buttons are off while a purchase runs.
	/// </summary>
	public void SetButtonActive(bool in_active)
	{
		buttons.SetActive(in_active);
	}

	private void OnPushBuy()
	{
		onSelect(true);
	}

	private void OnPushClose()
	{
		onClose();
	}
}
