/// <summary>
/// The base of screens that use Facebook. Sign-in is not available here: the user is never signed
/// in (Utility.checkFacebookLogin answers false).
/// </summary>
public class FacebookIF_Controller : common_Controller
{
}
