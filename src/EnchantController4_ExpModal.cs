using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The card power-up result: the level before and after and the experience gauge of the new level;
/// after dispTime seconds the finish action runs.
/// </summary>
public class EnchantController4_ExpModal : common_Controller
{
	public float dispTime = 2f;
	public UILabel levelBeforeLabel;
	public UILabel levelAfterLabel;
	public Transform gauge;

	public void setActive(ExpBromideData in_exp, CardInfo in_newCard, CardInfo in_orgCard, Action in_finish)
	{
		levelBeforeLabel.text = in_orgCard.level.ToString();
		levelAfterLabel.text = in_newCard.level.ToString();
		gauge.localScale = new Vector3(GetRate(in_exp, in_newCard), 1f, 1f);
		StartCoroutine(Finish(in_finish));
	}

	// How far the card's experience is from its level's to the next level's; full at the last level.
	static float GetRate(ExpBromideData in_exp, CardInfo in_card)
	{
		int from;
		int to;
		if (!in_exp.levelExp.TryGetValue(in_card.level, out from) || !in_exp.levelExp.TryGetValue(in_card.level + 1, out to) || to <= from) return 1f;
		return Mathf.Clamp01((float)(in_card.exp - from) / (to - from));
	}

	IEnumerator Finish(Action in_finish)
	{
		yield return new WaitForSeconds(dispTime);
		in_finish();
	}
}
