/*
 * A dial item for one area: setActive keeps the area, its dial angle and a callback, and hands the
 * area to areaDispInfo for display; a push returns that stored area through the callback.
 */
using UnityEngine;
using System;

public class TourAreaRotateMakeItem : TourRotateDialMakeItem {

    AreaInfo myArea;
    public TourAreaMakeItem areaDispInfo;

    Action<AreaInfo> CallBack;

    public AreaInfo GetArea{
        get{
            return myArea;
        }
    }

    void Awake () {
        base.Awake();
    }

	public void setActive(AreaInfo area,int angle,Action<AreaInfo> callback){
		myArea = area;
		myAngle = angle;
        // The area id is appended, so an object named Item with area id 7 becomes Item7.
        name = name + area.id;
        this.CallBack = callback;
        areaDispInfo.setActive(this.myArea,this.gameObject);
    }
    public override void OnPushed()
    {
        this.CallBack(this.myArea);
    }
}
