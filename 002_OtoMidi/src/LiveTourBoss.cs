/// <summary>
/// The boss of the live tour, kept in BandData.
/// </summary>
public class LiveTourBoss
{
}
