/// <summary>
/// The screens that show scene banners (SceneBannerData), by the server's screen_id.
/// </summary>
public static class ScreenID
{
	public const int SHOP = 300;
	public const int PARTYLOG = 310;
}
