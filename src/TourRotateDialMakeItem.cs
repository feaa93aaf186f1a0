/*
 * Places one dial item on a circle, using the dial angle and the item's own angle. It hides the
 * item outside a visible range and tilts it near the low end; selection tweens its scale and its
 * draw depth.
 */
using UnityEngine;

public class TourRotateDialMakeItem : common_Controller
{
	protected float perRadian = Mathf.PI / 180f; //１度のranをつくる
	private int zeroAngle = 90;
	protected int myAngle;
	private bool DispInvert;
	public GameObject itemRoot;
	public UISprite bgSprite;
	public int DISP_ANGLE_MIN = -50; //見えてる角度から
	public int DISP_ANGLE_MAX = 185; //見えてる角度まで
	public int THRESHOLD_ANGLE = 10; //画像そのままで見れる限界角度
	public float nowAngle;
	public Vector3 activeSize = new Vector3(1.5f, 1.5f, 1.5f);
	public Vector3 unactiveSize = Vector3.one;
	public int Diamater = 150;

	protected void Awake()
	{
		DispInvert = false;
	}

	public virtual void setActive(int angle)
	{
		myAngle = angle;
	}
	
	public void SetAngle(float dialangle)
	{
		float shiftangle = myAngle - dialangle; //ダイアルを動かす時のズラシ角度
		// nowAngle holds this offset; the dial controller compares it with 90 to find the active
		// item.
		nowAngle = shiftangle;
		
		if (shiftangle >= DISP_ANGLE_MIN && shiftangle <= DISP_ANGLE_MAX) {
			if(!itemRoot.activeSelf)
			{
				itemRoot.SetActive(true);
			}
			if(shiftangle <= THRESHOLD_ANGLE)
			{
				// At or below THRESHOLD_ANGLE the root is tilted; e.g. a shift of -20 gives a Z
				// rotation of -30. DispInvert records that the tilt must be cleared once the item
				// moves back above the threshold.
				itemRoot.transform.eulerAngles = new Vector3(0, 0, shiftangle - THRESHOLD_ANGLE);
				DispInvert = true;
			}
			else if(DispInvert)
			{
				itemRoot.transform.eulerAngles = new Vector3(0, 0, 0);
				DispInvert = false;
			}
			// The offset is shifted by 90, so an offset of 0 lands at (0, Diamater), directly
			// above the origin.
			this.transform.localPosition = GetPosition(shiftangle + zeroAngle);
		} else {
			if(itemRoot.activeSelf)
			{
				itemRoot.SetActive(false);
			}
		}
	}
	protected virtual Vector3 GetPosition (float dispAngle) {
		
		
		float arc = perRadian * dispAngle;
		float x = Mathf.Cos (arc) * Diamater;
		float y = Mathf.Sin (arc) * Diamater;
		return new Vector3 (x, y, this.transform.localPosition.z);
	}
	public void SetSelectSize()
	{
		TweenScale tween = itemRoot.GetComponent<TweenScale>();
		tween.from = itemRoot.transform.localScale;
		tween.to = activeSize;
		UITweener.Begin<TweenScale>(itemRoot, tween.duration);
		// The selected item's background draws at depth 1, above unselected ones at 0; itemRoot
		// needs a TweenScale component.
		bgSprite.depth = 1;
	}
	public void SetUnSelectSize()
	{
		TweenScale tween = itemRoot.GetComponent<TweenScale>();
		tween.from = itemRoot.transform.localScale;
		tween.to = unactiveSize;
		UITweener.Begin<TweenScale>(itemRoot, tween.duration);
		bgSprite.depth = 0;
	}

	public virtual void OnPushed()
	{
	}
}
