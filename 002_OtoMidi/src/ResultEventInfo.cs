/// <summary>
/// The server's answer to an event play's result: the points the play won and, where the play
/// earned the SP (double-up) challenge, its roulette and the rate the points are multiplied by.
/// </summary>
public class ResultEventInfo : ResultInfo
{
	public ScoreItems scoreItems = new ScoreItems();
	public RouletteTextData roulette;
	public int challengeRate;
}
