/// <summary>
/// Shared codes of the band screens: the kind of list a material button is in, and the results of
/// the power-up check (ENC_CAN it can, ENC_NON no material chosen, ENC_NG no further power-up,
/// ENC_NOS not enough soundoll).
/// </summary>
public static class CommonInfo
{
	public enum UNIT_ITEM_TYPE
	{
		NONE = 0,
		BAND_ENCHAT = 1,
	}

	public const int ENC_CAN = 0;
	public const int ENC_NON = 1;
	public const int ENC_NG = 2;
	public const int ENC_NOS = 3;
}
