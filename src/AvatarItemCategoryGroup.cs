/*
 * A row of category tabs of the avatar lists (the main row or the sub row): the object shown,
 * where its tabs go, its scroll with its bar and the arrows showing that there are more tabs.
 */
using UnityEngine;

public class AvatarItemCategoryGroup : MonoBehaviour
{
	public bool mainFlag;
	public GameObject category;
	public Transform categoryTabParent;
	public UIDraggablePanel draggablePanel;
	public UIScrollBar categoryScrollBar;
	public GameObject arrowLeft;
	public GameObject arrowRight;
}
