using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A modal pop-up that shows one or more contents stacked from the top. While open it counts as an
/// open modal of the scene; Close removes it and tells the caller's object "OnClosePopupModal".
/// </summary>
public class PopupModal : MonoBehaviour
{
	GameObject callbackObject;

	public void SetActive(GameObject in_callback, GameObject in_content, Vector3 in_pos)
	{
		SetActive(in_callback, new List<GameObject>() { in_content }, in_pos);
	}

	public void SetActive(GameObject in_callback, List<GameObject> in_contents, Vector3 in_pos)
	{
		callbackObject = in_callback;
		transform.localPosition = in_pos;
		float y = 0f;
		foreach (GameObject content in in_contents)
		{
			content.transform.parent = transform;
			content.transform.localPosition = new Vector3(0f, y, 0f);
			PopInDataList list = content.GetComponent<PopInDataList>();
			y -= list != null ? list.rowHeight * (content.transform.childCount + 1) / 2f : 0f;
		}
		ObjectManager.Instance.sceneCon.modalCount++;
	}

	public void Close()
	{
		ObjectManager.Instance.sceneCon.modalCount--;
		if (callbackObject != null)
		{
			callbackObject.SendMessage("OnClosePopupModal", SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}
