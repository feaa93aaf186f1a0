/*
 * The tutorial's mask (prefab Tutorial/TutorialMask): a dark background over the screen with
 * copies of the parts it points at shown above it, with an arrow where the user should tap;
 * a copy made a button keeps its touches.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialMaskController : MonoBehaviour
{
	[SerializeField]
	private GameObject background;
	[SerializeField]
	private GameObject arrow;

	private List<GameObject> copyObjects = new List<GameObject>();

	/// <summary>
	/// Shows in_target over the mask: as a copy (in_isCopy) that keeps its touches (in_isButton),
	/// with the arrow on it (in_isArrow). The copy, or null.
	/// </summary>
	public GameObject SetObject(Transform in_target, bool in_isArrow, bool in_isCopy, bool in_isButton)
	{
		if (in_isArrow)
		{
			arrow.SetActive(true);
			arrow.transform.position = in_target.position;
		}
		if (!in_isCopy)
		{
			return null;
		}
		GameObject copy = Instantiate(in_target.gameObject, transform);
		copy.transform.position = in_target.position;
		if (!in_isButton)
		{
			foreach (Collider collider in copy.GetComponentsInChildren<Collider>(true)) collider.enabled = false;
		}
		copyObjects.Add(copy);
		return copy;
	}

	public void ShowBg(bool in_show)
	{
		background.SetActive(in_show);
	}

	public void DestroyCopyObject()
	{
		foreach (GameObject copy in copyObjects) Destroy(copy);
		copyObjects.Clear();
		arrow.SetActive(false);
	}
}
