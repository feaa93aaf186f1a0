/// <summary>
/// A tip of the tips list (tipsInfomation.tipsList).
/// </summary>
public class TipsInfo
{
}
