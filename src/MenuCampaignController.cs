/// <summary>
/// The campaign page of the menu: posts the campaign's text to Twitter.
/// </summary>
public class MenuCampaignController : common_Controller
{
	public string tweetText;

	public void OnPushSendTwitter()
	{
		Twitter.Post(tweetText);
	}
}
