/*
 * Drives a rotating dial of stage items from vertical drags. While button 0 is held, each frame's
 * Y movement becomes a speed. Update advances the dial whenever more than 0.02 seconds have
 * passed, decaying the speed, and once the speed drops below the snap threshold it eases the dial
 * to the nearest item's angle. Each step re-angles every item and picks the one nearest 90 degrees
 * as active, resizing items and reporting the index through SetActiveNum, which must be assigned
 * before the dial moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TourRotateDialController : common_Controller
{
	protected enum STATE {
		WAIT,
		ROTATE_NORMAL,
		ROTATE_ADJUST,
	}
	protected const int INTERVAL_ANGLE = 45; //角度差分
	protected const int ACTIVE_ANGLE = 90; //角度差分
	protected const float SPEED_RATE = 0.5f; //速度
	protected const float SLOW_RATE = 0.6f; //減衰
	protected const float THRESHOLD_SPEED = 0.2f; //スナップしきいち
	
	protected float mouseY_bk;

	public GameObject stagePrefab;
	public Transform stageParent;

	protected bool isSwiping = false;

	protected STATE rotateState;

	protected List<TourRotateDialMakeItem> stageItemList;

	public float dialAngle; //ダイアルの基本角度
	protected float speedAngle; //ダイアルの速度
	protected float accelAngle; //ダイアルの受け取り角度

	protected int maxAngle;
	protected int minAngle;

	protected float intervalTime;

	protected int activeNum;
	protected int activeNumBk = -1;
	public int activeAngle;
	protected Action<int> SetActiveNum;

	protected bool adjustAngle;

	public void setActive () {
		rotateState = STATE.WAIT;
		dialAngle = 0;
		speedAngle = 0;
		accelAngle = 0;
		intervalTime = 0;
		activeNum = 0;
		activeAngle = 0;
		adjustAngle = false;
		AppearDial();
	}
	public virtual void MakeItemActive()
	{
	}
	protected void MakeStageItems () { //一回だけ呼ぼうね
		stageItemList = new List<TourRotateDialMakeItem>();
		minAngle = -5;
		// The angle limits allow 5 degrees of overshoot at both ends; maxAngle depends on how many
		// items the list holds when this runs.
		maxAngle = (stageItemList.Count - 1) * INTERVAL_ANGLE + 5;
		SetDialAngle(dialAngle);
	}

	protected void Update () {
		CheckFlickSpeed();
		intervalTime += Time.deltaTime;
		// Steps are tied to elapsed time rather than to frames, with at most one step per update.
		if(intervalTime > 0.02f)
		{
			switch(rotateState) {
			case STATE.WAIT:
				break;
			case STATE.ROTATE_NORMAL:
				SetRotate();
				break;
			case STATE.ROTATE_ADJUST:
				if(dialAngle < activeAngle)
				{
					// Adjusting moves the dial one degree per step toward activeAngle and switches
					// to WAIT once it passes it.
					speedAngle = 1f;
				}
				else if(dialAngle > activeAngle)
				{
					speedAngle = -1f;
				}
				SetRotate();
				if(speedAngle > 0f && dialAngle > activeAngle)
				{
					speedAngle = 0;
					rotateState = STATE.WAIT;
				}
				if(speedAngle <0f && dialAngle < activeAngle)
				{
					speedAngle = 0;
					rotateState = STATE.WAIT;
				}
				break;
			}
			intervalTime = 0;
		}
	}
	protected void CheckFlickSpeed() {
		if (Input.GetMouseButtonDown (0)) {
			mouseY_bk = Input.mousePosition.y; 
	
		}
		
		if(Input.GetMouseButton(0)) {
			rotateState = STATE.ROTATE_NORMAL;
			float a = Input.mousePosition.y - mouseY_bk;
			// E.g. a 10 pixel move gives a speed of 5.
			speedAngle = a * SPEED_RATE;
			if (speedAngle != 0) {
				isSwiping = true;
			}
			mouseY_bk = Input.mousePosition.y;
		}

		if(Input.GetMouseButtonUp(0)) {
			isSwiping = false;
		}
	}
	
	protected void SetRotate() {
		if(Mathf.Abs(speedAngle) >= THRESHOLD_SPEED) {
			dialAngle += speedAngle;
			// A speed of 5 decays to 3, 1.8, 1.08, 0.65, 0.39, 0.23, 0.14; once it is below 0.2
			// the dial switches to adjusting.
			speedAngle *= SLOW_RATE;
			if (dialAngle >= maxAngle) {
				dialAngle = maxAngle;
				speedAngle = 0;
			}
			if (dialAngle <= minAngle) {
				dialAngle = minAngle;
				speedAngle = 0;
			}
			SetDialAngle(dialAngle);
			CheckActiveItem();
		} else {
			rotateState = STATE.ROTATE_ADJUST;
			speedAngle = 0;
		}
	}
	
	protected void SetDialAngle(float nowAngle) {
		foreach(TourRotateDialMakeItem item in stageItemList) {
			item.SetAngle(nowAngle);
		}
	}

	protected void CheckActiveItem()
	{
		int minVal = 9999;
		for(int ii = 0; ii < stageItemList.Count; ii++)
		{
			// Compares each item's offset angle with 90; activeAngle is the dial angle for index
			// ii, e.g. with 4 items index 1 gives 90.
			int stackVal = Mathf.Abs((int)stageItemList[ii].nowAngle - ACTIVE_ANGLE);
			if(stackVal < minVal)
			{
				minVal = stackVal;
				activeNum = ii;
				activeAngle = (stageItemList.Count - 1 - ii) * INTERVAL_ANGLE;
			}
		}
		if(activeNumBk != activeNum)
		{
			// activeNumBk starts at -1, so no item is shrunk on the first pick.
			if(activeNumBk >= 0) {
				stageItemList[activeNumBk].SetUnSelectSize();
			}
			stageItemList[activeNum].SetSelectSize();
			SetActiveNum(activeNum);
			activeNumBk = activeNum;
		}
	}

	public void HideDial()
	{
		GetComponent<common_MoveItem>().local_flg = true;
		GetComponent<common_MoveItem>().MoveTo_X(500, this.transform.localPosition.x);
	}
	
	public void AppearDial()
	{
		Vector3 stackVector = this.transform.localPosition;
		// The dial starts 500 units to the right and slides back to its stored X; MakeItemActive
		// is registered as the move component's callback.
		this.transform.localPosition = new Vector3(500, stackVector.y, stackVector.z);
		GetComponent<common_MoveItem>().SetCallBack(MakeItemActive);
		GetComponent<common_MoveItem>().local_flg = true;
		GetComponent<common_MoveItem>().MoveTo_X(stackVector.x, 500);
	}


}
