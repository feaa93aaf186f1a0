/// <summary>
/// A band member.
/// </summary>
public class CharaInfo
{
}
