/*
 * The hub on the first scene's root object "Anchor": the main menu controller and the anchor that
 * screens and windows are put under.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
	public static ObjectManager Instance { get; private set; }

	public GameObject MainAnchor;
	public scene_Controller sceneCon;

	void Awake()
	{
		Instance = this;
		MainAnchor = gameObject;
		sceneCon = GetComponent<scene_Controller>();
	}
}
