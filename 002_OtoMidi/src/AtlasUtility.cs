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

	public enum NAME_OF_FRAME_ATLAS_SPRITE
	{
		NONE,
		_00RCRainbowBaseBg,
	}

	/// <summary>
	/// The soul icon of an attribute (1 fire to 5 dark).
	/// </summary>
	public static string GetSoulIconSprite(int in_attribute)
	{
		switch (in_attribute)
		{
			case 1: return "fire";
			case 2: return "water";
			case 3: return "wood";
			case 4: return "light";
			case 5: return "dark";
			default: return string.Empty;
		}
	}
}
