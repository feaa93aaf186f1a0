/*
 * Shows or hides the object of a component.
 */
using UnityEngine;

public static class UtilComponent
{
	public static void SetActive(GameObject in_object, bool in_active)
	{
		in_object.SetActive(in_active);
	}

	public static void SetActive(Component in_component, bool in_active)
	{
		in_component.gameObject.SetActive(in_active);
	}
}
