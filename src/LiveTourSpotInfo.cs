/// <summary>
/// A live tour spot with its areas.
/// </summary>
public class LiveTourSpotInfo
{
}
