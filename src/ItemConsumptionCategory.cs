/*
 * The item categories that a price is paid in.
 */
public static class ItemConsumptionCategory
{
	public enum PROPERTY
	{
		COIN_SOUNDOLL = 4,
		STONE_MEDAL = 5,
	}
}
