/// <summary>
/// Sprite names of the shared atlases.
/// </summary>
public static class AtlasUtility
{
	public enum NAME_OF_COMMON_ICON_ATLAS_SPRITE
	{
		NONE,
		Friend01,
	}
}
