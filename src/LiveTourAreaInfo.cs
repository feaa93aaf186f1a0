/// <summary>
/// An area of a live tour spot.
/// </summary>
public class LiveTourAreaInfo
{
}
