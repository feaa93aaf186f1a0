using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial's bromides (cards) popping up one after another; AllAnimateApear is true once all
/// are shown.
/// </summary>
public class tutrial_BromideAnimator : MonoBehaviour
{
	public GameObject[] bromides;
	public float interval = 0.3f;

	public bool AllAnimateApear { get; private set; }

	public void Play()
	{
		AllAnimateApear = false;
		StartCoroutine(Appear());
	}

	IEnumerator Appear()
	{
		foreach (GameObject bromide in bromides)
		{
			bromide.SetActive(true);
			yield return new WaitForSeconds(interval);
		}
		AllAnimateApear = true;
	}

	public void Hide()
	{
		foreach (GameObject bromide in bromides) bromide.SetActive(false);
	}
}
