/// <summary>
/// Shared codes: the list a material button belongs to (the power-up list is CommonInfo's BAND_ENCHAT).
/// </summary>
public class COMMON_CONST
{
	public enum NUMBER_BUNDLE
	{
		NONE = 0,
		BAND_ENCHANT = CommonInfo.UNIT_ITEM_TYPE.BAND_ENCHAT,
	}
}
