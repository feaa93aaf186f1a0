/// <summary>
/// Parameterless callback the implementer receives when a campaign form reports its creation
/// complete.
/// </summary>
public interface ICampaignFormCreateEnd
{
    void OnCreateCompletion();
}
