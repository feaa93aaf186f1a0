/// <summary>
/// The server call object that the band grid picker holds for the user's band list.
/// </summary>
public class GetUserBand : common_Controller
{
}
