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
}
