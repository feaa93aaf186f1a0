using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The full or master combo icon of the result: it appears, and when its effect has played it
/// tells the action given.
/// </summary>
public class result_MakeComboIcon : MonoBehaviour
{
	public float effectTime = 1f;

	public void startEvent(Action in_onEnd)
	{
		gameObject.SetActive(true);
		StartCoroutine(WaitEffect(in_onEnd));
	}

	IEnumerator WaitEffect(Action in_onEnd)
	{
		yield return new WaitForSeconds(effectTime);
		in_onEnd();
	}
}
