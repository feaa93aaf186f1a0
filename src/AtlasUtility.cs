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
		_00RCWhiteLineWhiteBg,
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

	/// <summary>
	/// The back of a boss of an attribute.
	/// </summary>
	public static string GetBossBackGroundSpriteByAttribute(int in_attribute)
	{
		return "boss_bg_" + GetSoulIconSprite(in_attribute);
	}

	/// <summary>
	/// The rarity mark of a card's rarity.
	/// </summary>
	public static string GetBromideRarerity(int in_rare)
	{
		return "rare_" + in_rare.ToString().PadLeft(2, '0');
	}

	/// <summary>
	/// Shows an attribute's soul icon and soul colour name.
	/// </summary>
	public static void SettingSpriteNameSoulAttributeIcon(int in_attribute, UISprite in_icon, UILabel in_name)
	{
		in_icon.spriteName = GetSoulIconSprite(in_attribute);
		in_name.text = Messages.GetSoulAttributeText(in_attribute);
	}
}
