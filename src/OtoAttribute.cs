/// <summary>
/// A card or soul attribute; NONE when not set.
/// </summary>
public class OtoAttribute
{
	public enum ATTRIB
	{
		NONE,
		FIRE,
		WATER,
		WOOD,
		LIGHT,
		DARK,
	}

	public ATTRIB attribute;

	public OtoAttribute()
	{
		attribute = ATTRIB.NONE;
	}

	public OtoAttribute(ATTRIB in_attribute)
	{
		attribute = in_attribute;
	}
}
