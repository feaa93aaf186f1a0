/// <summary>
/// A challenge of a stage: what it asks, the points it needs and whether the user has cleared it.
/// </summary>
public class ChallengeInfo
{
	public int id;
	public int stage_id;
	public string title;
	public string description;
	public int type;
	public int need_point;
	public bool clear_flg;

	/// <summary>
	/// The item type the challenge gives, whether the play just cleared it, and the message of what it gave.
	/// </summary>
	public int item_type;
	public bool new_clear;
	public string get_message = string.Empty;
}
