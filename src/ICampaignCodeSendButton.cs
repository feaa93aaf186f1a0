/// <summary>
/// Single-method callback that hands a CampaignInputInfo to the implementer from a send action.
/// </summary>
public interface ICampaignCodeSendButton {

	void OnSendButton(CampaignInputInfo in_inputInfo);
}
