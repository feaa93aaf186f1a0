/*
 * A part the avatar wears, by its item id (partID), as the avatar's atlas holds it.
 */
public class AvatarPackerInfo
{
	public string partID { get; private set; }

	public AvatarPackerInfo(string in_partID)
	{
		partID = in_partID;
	}
}
