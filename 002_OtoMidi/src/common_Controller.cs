/*
 * The base of every screen: prefab instancing and the message windows.
 */
using System;
using UnityEngine;

public class common_Controller : MonoBehaviour
{
	public const string PATH_COMMON_ITEMS = "Prefabs/C_CommonItems/";
	public const string PX_MESSAGE_MODAL = "C10_Panel_Modal";

	/// <summary>
	/// Instances the prefab in_path + in_name under in_parent, named in_name. A prefab the build
	/// does not hold fails here, as Instantiate does for a missing asset.
	/// </summary>
	public GameObject InstantiateObjects(string in_path, string in_name, GameObject in_parent)
	{
		GameObject obj = Instantiate(Resources.Load(in_path + in_name)) as GameObject;
		obj.name = in_name;
		if (in_parent != null)
		{
			obj.transform.parent = in_parent.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
		return obj;
	}

	protected message_Controller popMessageWindow(message_Controller.MODAL_TYPE in_type, string in_message, Action in_ok, Action in_ng, string in_title)
	{
		GameObject modal = InstantiateObjects(PATH_COMMON_ITEMS, PX_MESSAGE_MODAL, ObjectManager.Instance.MainAnchor);
		message_Controller message = modal.GetComponent<message_Controller>();
		message.setActive(in_type, in_message, in_ok ?? recvOK_Message, in_ng ?? recvNG_Message, in_title, false);
		return message;
	}

	public void popOKWindow(string in_message, Action in_ok = null, string in_title = "")
	{
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, in_message, in_ok, null, in_title);
	}

	public virtual void recvOK_Message()
	{
	}

	public virtual void recvNG_Message()
	{
	}
}
