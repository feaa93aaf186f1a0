/// <summary>
/// Settings of the app kept for the session.
/// </summary>
public static class OptionData
{
	/// <summary>
	/// Version of the shared atlas bundles (jackets, band logos); 0 takes the cached copy.
	/// </summary>
	public static float i_version;

	/// <summary>
	/// The voice chosen in the options (the index of a voice in each voice list).
	/// </summary>
	public static int voiceType;
}
