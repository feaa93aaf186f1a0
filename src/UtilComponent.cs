using UnityEngine;

/// <summary>
/// Helpers for the screens' widgets: a label's text, an object shown or hidden.
/// </summary>
public static class UtilComponent
{
	/// <summary>
	/// Sets a label's text when the screen has the label.
	/// </summary>
	public static void SetLabel(UILabel in_label, string in_text)
	{
		if (in_label != null) in_label.text = in_text;
	}

	public static void SetActive(GameObject in_object, bool in_active)
	{
		in_object.SetActive(in_active);
	}

	public static void SetActive(Component in_component, bool in_active)
	{
		in_component.gameObject.SetActive(in_active);
	}
}
