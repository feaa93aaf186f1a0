/*
 * Shows or hides a scroll-hint arrow every frame. It checks whether the drag panel's content is
 * taller than its clip height and how far the clip has moved from the position recorded in Start.
 */
using UnityEngine;

public class NewTourDisplayArrow : SBRBehaviour {

	public GameObject objectDragPanel;
	public GameObject objectArrow;
	public Position arrowPosition;

	private UIPanel panel;
	private UIDraggablePanel dragPanel;
	private Vector2 baseClipPosition;

	void Start () {
		dragPanel = objectDragPanel.GetComponent<UIDraggablePanel>();
		panel = objectDragPanel.GetComponent<UIPanel>();
		baseClipPosition.x = panel.clipRange.x;
		baseClipPosition.y = panel.clipRange.y;
	}

	void Update () {
		Bounds panelBounds = NGUIMath.CalculateRelativeWidgetBounds(objectDragPanel.transform);
		if (panelBounds.size.y > panel.clipRange.w) {
			if (arrowPosition == Position.UP) {
				// The UP arrow hides near the far end of the scroll. For example, with base 0,
				// content 500 and clip height 300, it hides once clip y drops below 0 - 500 + 300
				// + 10 = -190.
				if (panel.clipRange.y < baseClipPosition.y - panelBounds.size.y + panel.clipRange.w + 10) {
					objectArrow.SetActive(false);
				}else{
					objectArrow.SetActive(true);
				}
			}else if (arrowPosition == Position.DOWN) {
				// The DOWN arrow hides while clip y is still above the starting value minus 10, so
				// it stays hidden until the panel has been scrolled at least 10 units.
				if (panel.clipRange.y > baseClipPosition.y - 10) {
					objectArrow.SetActive(false);
				}else{
					objectArrow.SetActive(true);
				}
			}
		}else{
			objectArrow.SetActive(false);
		}
	}

	/**
	 * 矢印の向き
	 */
	public enum Position {
		UP,
		DOWN,
	}
}
