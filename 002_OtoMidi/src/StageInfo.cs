/// <summary>
/// A stage played as a quest stage (a quest's stages, an old event's stage to play).
/// </summary>
public class StageInfo : StageInfoBase
{
}
