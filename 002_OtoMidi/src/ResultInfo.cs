/// <summary>
/// The server's answer to a play's result.
/// </summary>
public class ResultInfo
{
}
