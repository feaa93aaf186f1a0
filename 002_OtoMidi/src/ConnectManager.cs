/*
 * The server-call objects that screens share, kept on the "Anchor" (ObjectManager.cnctManager).
 */
using UnityEngine;

public class ConnectManager : MonoBehaviour
{
	/// <summary>
	/// The friend calls (apply, release, mail), on a child object of their own.
	/// </summary>
	public scene_Controller_FriendDat getFriendDat()
	{
		Transform child = transform.Find("00_FriendDat");
		if (child == null)
		{
			child = new GameObject("00_FriendDat").transform;
			child.parent = transform;
		}
		return Utility.GetOrAddComponent<scene_Controller_FriendDat>(child);
	}
}
