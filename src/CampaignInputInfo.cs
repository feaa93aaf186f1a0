/// <summary>
/// What a campaign form sends with its send button (ICampaignCodeSendButton).
/// </summary>
public class CampaignInputInfo
{
}
