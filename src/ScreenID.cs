/// <summary>
/// The screens that show scene banners (SceneBannerData), by the server's screen_id.
/// </summary>
public static class ScreenID
{
	/// <summary>
	/// The help images: pages 1 to 4 explain the rhythm game, 5 and 6 the events.
	/// </summary>
	public const int HELP = 200;

	public const int SHOP = 300;
	public const int PARTYLOG = 310;
}
