using UnityEngine;

/// <summary>
/// The scene's server-call objects ("00_Dat…"), each made under this one when first asked for.
/// </summary>
public class ConnectManager : MonoBehaviour
{
	private scene_Controller_FriendDat friendDat;

	public scene_Controller_FriendDat getFriendDat()
	{
		if (friendDat == null)
		{
			GameObject obj = new GameObject("00_DatFriend");
			obj.transform.parent = transform;
			friendDat = obj.AddComponent<scene_Controller_FriendDat>();
		}
		return friendDat;
	}
}
