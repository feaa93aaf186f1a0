/// <summary>
/// The boss of the live tour that the bands meet.
/// </summary>
public class LiveTourBoss
{
}
