using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The complete mark of a whole bingo sheet: after it is shown the sheet's reward goes to the
/// speech bubble and the end is told.
/// </summary>
public class BingoSheetAnimator : common_Controller
{
	public const float SHOW_TIME = 2f;

	public void SetActive(string in_itemName, Action<string> in_setText, Action in_end)
	{
		StartCoroutine(ShowComplete(in_itemName, in_setText, in_end));
	}

	IEnumerator ShowComplete(string in_itemName, Action<string> in_setText, Action in_end)
	{
		yield return new WaitForSeconds(SHOW_TIME);
		in_setText(in_itemName);
		in_end();
	}
}
