/// <summary>
/// The screens that scene banners belong to (SceneBannerData's screen ids).
/// </summary>
public static class ScreenID
{
	/// <summary>
	/// The help images: pages 1 to 4 explain the rhythm game, 5 and 6 the events.
	/// </summary>
	public const int HELP = 200;
}
