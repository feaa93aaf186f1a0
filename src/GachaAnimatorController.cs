using UnityEngine;

/// <summary>
/// The opening part of a gacha reveal (the shutter): its objects go off when the reveal starts and
/// the part is removed when the reveal goes on to the cards.
/// </summary>
public class GachaAnimatorController : MonoBehaviour
{
	[SerializeField] private GameObject[] arrUnActiveObjects;

	public void SetUnActiveObjects()
	{
		foreach (GameObject obj in arrUnActiveObjects)
		{
			obj.SetActive(false);
		}
	}

	public void DeleteObject()
	{
		Destroy(gameObject);
	}
}
