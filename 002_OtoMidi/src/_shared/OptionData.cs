/// <summary>
/// The game's options: i_version is the version of the shared asset bundles (atlases).
/// </summary>
public static class OptionData
{
	public static float i_version;
}
