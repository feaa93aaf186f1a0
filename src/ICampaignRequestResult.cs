/// <summary>
/// Callback that passes an untyped result object, so implementers must cast it to the type they
/// expect.
/// </summary>
public interface ICampaignRequestResult
{
    void OnRequestSuccess(object in_result);
}
