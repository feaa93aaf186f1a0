/// <summary>
/// The news detail window ("511_NewsDetail"); a check-in's gift notice (NewsDetailComplete) opens
/// over it and closes both.
/// </summary>
public class NewsDetailManager : common_Controller
{
}
