/*
 * Put on a button that the tutorial does not allow: it takes no touches.
 */
using UnityEngine;

public class TutorialDisableButton : MonoBehaviour
{
	public void Disable()
	{
		foreach (Collider collider in GetComponentsInChildren<Collider>(true)) collider.enabled = false;
	}
}
