/// <summary>
/// The points of an event play's result.
/// </summary>
public class ScoreItems
{
	/// <summary>
	/// The points the play won.
	/// </summary>
	public int playScpre;
}
