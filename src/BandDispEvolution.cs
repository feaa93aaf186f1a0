using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The band evolution scene: the used items show over the effect (their widgets in_depth nearer)
/// while the members play their evolution motion; after dispTime seconds the scene closes and the
/// end action runs (the band screen then shows the new look).
/// </summary>
public class BandDispEvolution : common_Controller
{
	public float dispTime = 3f;

	public void SetActive(BandInfo in_band, BandEvolvNeedNum[] in_needs, int in_depth, quest_MakeCharaItems in_charas, Action in_end)
	{
		gameObject.SetActive(true);
		AddDepth(in_needs, in_depth);
		Animation motion = in_charas.GetComponent<Animation>();
		if (motion != null) motion.Play();
		StartCoroutine(End(in_needs, in_depth, in_end));
	}

	IEnumerator End(BandEvolvNeedNum[] in_needs, int in_depth, Action in_end)
	{
		yield return new WaitForSeconds(dispTime);
		AddDepth(in_needs, -in_depth);
		gameObject.SetActive(false);
		in_end();
	}

	static void AddDepth(BandEvolvNeedNum[] in_needs, int in_depth)
	{
		foreach (BandEvolvNeedNum need in in_needs)
		{
			foreach (UIWidget widget in need.GetComponentsInChildren<UIWidget>()) widget.depth += in_depth;
		}
	}
}
