/// <summary>
/// Helpers for the screens' widgets.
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
}
