/// <summary>
/// A spot of the live tour map.
/// </summary>
public class TourSpot
{
}
