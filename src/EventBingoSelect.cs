/// <summary>
/// The bingo square the user has chosen on an event's bingo card.
/// </summary>
public class EventBingoSelect
{
}
