/*
 * Drives the area dial on top of TourRotateDialController. setActive resets the dial's rotation
 * state, stores the callbacks and shows the dial. MakeItemActive then creates one item per tour
 * area at fixed angles and sets the dial's angle limits. A tap on an item reports its area and
 * hides the dial, except while swiping.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourAreaRotateDialController : TourRotateDialController
{
    System.Action<AreaInfo> CallBack;

    public void setActive( System.Action<int> setActiveNum, System.Action<AreaInfo> callback )
    {
        this.rotateState = STATE.WAIT;
        this.dialAngle = 0f;
        this.speedAngle = 0f;
        this.accelAngle = 0f;
        this.intervalTime = 0f;
        // activeNum starts at 999 and activeAngle at 0.
        this.activeNum = 999;
        this.activeAngle = 0;
        this.CallBack = callback;
        this.SetActiveNum = setActiveNum;
        this.adjustAngle = false;
        AppearDial();
    }

    public override void  MakeItemActive()
    {
        MakeStageItems();
        CheckActiveItem( );
    }

    private void MakeStageItems()
    {
        stageItemList = new List<TourRotateDialMakeItem>();

        int i = 0;
        int itemCount = ObjectManager.Instance.dataManager.tourDat.tourList.Count;

        foreach( KeyValuePair<int, AreaInfo> pair in ObjectManager.Instance.dataManager.tourDat.tourList )
        {
            GameObject obj = Instantiate( stagePrefab ) as GameObject;
            setParent_Object( stageParent, obj.transform );

            // The first area gets the largest angle and the last gets ACTIVE_ANGLE; with three
            // areas, i = 0 sits at 2 * INTERVAL_ANGLE + ACTIVE_ANGLE.
            obj.GetComponent<TourAreaRotateMakeItem>().setActive( pair.Value, (itemCount - 1 - i) * INTERVAL_ANGLE + ACTIVE_ANGLE, OnPushedArea);
            obj.GetComponent<TourAreaRotateMakeItem>().SetUnSelectSize();

            stageItemList.Add( obj.GetComponent<TourRotateDialMakeItem>() );
            i++;
        }

        minAngle = -5;
        // Rotation stops 5 degrees past each end item; with three areas the range is -5 to 2 *
        // INTERVAL_ANGLE + 5.
        maxAngle = ((itemCount - 1) * INTERVAL_ANGLE) + 5;

        SetDialAngle( this.dialAngle );
    }

    public void OnPushedArea(AreaInfo area)
    {
        // Taps during a swipe are ignored, so a drag that ends on an item does not select it.
        if(isSwiping == false)
        {
            CallBack.Invoke(area);
            HideDial();
        }
    }

    protected void Update()
    {
        base.Update();
    }
}
