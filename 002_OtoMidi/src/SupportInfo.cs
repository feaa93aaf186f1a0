/// <summary>
/// The player who supports a play: a friend, an NPC or a guest, with the leader card they lend.
/// </summary>
public class SupportInfo
{
	public CardInfo leaderCard;
	public bool isFriend;
	public bool isNpc;
}
