/*
 * A rotating dial listing the stages of one area. setActive resets the dial state, stores the area
 * and both callbacks, and calls AppearDial; MakeItemActive builds one item per stage, sets the
 * dial's angle limits and checks which item is active. A stage push is passed on and the dial
 * hidden, except while swiping.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourStageRotateItemController :TourRotateDialController{

    AreaInfo myArea;

    Action<System.Object> CallBack;

    public void setActive(AreaInfo i_area,Action<int>setActiveNum,Action<System.Object> callback)
    {
        rotateState = STATE.WAIT;

        myArea = i_area;
        dialAngle = 0;
		speedAngle = 0;
		accelAngle = 0;
        intervalTime = 0;
		activeNum =999;
        activeAngle = 0;
        this.CallBack = callback;
        this.SetActiveNum = setActiveNum;

        adjustAngle = false;

        AppearDial();
    }

    public override void MakeItemActive()
    {
        MakeStageItems(myArea);
        CheckActiveItem();
    }

	void MakeStageItems(AreaInfo area){
        stageItemList = new List<TourRotateDialMakeItem>();

		int i=0;
		foreach(KeyValuePair<int,TourStageInfo>data in area.stageList){
			GameObject obj = Instantiate(stagePrefab) as GameObject;
			setParent_Object(stageParent,obj.transform);
			// Angles fall with insertion order: with 3 stages the first gets
			// 2*INTERVAL_ANGLE+ACTIVE_ANGLE and the last ACTIVE_ANGLE.
			obj.GetComponent<TourStageRotateMakeItem>().setActive(data.Value,(area.stageList.Count-1-i)*INTERVAL_ANGLE+ACTIVE_ANGLE,OnPushedStage);
            obj.GetComponent<TourStageRotateMakeItem>().SetUnSelectSize();

            stageItemList.Add(obj.GetComponent<TourRotateDialMakeItem>());

            i++;
		}
        minAngle = -5;
        // The limits span all item angles plus 5 on each side, e.g. 3 stages allow -5 to
        // 2*INTERVAL_ANGLE+5.
        maxAngle = (area.stageList.Count-1)*INTERVAL_ANGLE+5;
		SetDialAngle(dialAngle);

    }

    public void OnPushedStage(TourStageInfo stage)
    {
        // Taps during a swipe are ignored so a drag does not select a stage.
        if (isSwiping == false){
            CallBack.Invoke(stage);
            HideDial();
        }
    }

    /// <summary>
    /// new hides the base Update, and calling it keeps the dial's own per-frame work running.
    /// </summary>
    protected new void Update()
	{
        base.Update();
    }
}
