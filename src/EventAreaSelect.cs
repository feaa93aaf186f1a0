/*
 * Lists the event areas as a scrollable row of buttons on top of ScrollController. SetActive
 * stores the callbacks and builds one button per entry, keyed by a 1-based order in
 * childObjectList. Initialize wires the base class's index callbacks: the active index moves the
 * map, highlights that button and places the shared area label, and the previous index loses its
 * highlight. A tap only reports the area and whether it differs from the active one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventAreaSelect : ScrollController
{
    System.Action<string> callbackMoveArea;
    Action<AreaInfo, bool> callback;
    private  List<KeyValuePair<int,AreaInfo>>    eventAreaList;
    public Transform areaGridObj;
    public UILabel areaNameLabel; 

    public void SetActive( System.Action<string> callbackMoveArea, List<KeyValuePair<int,AreaInfo>> eventAreaList, System.Action<AreaInfo, bool>  callback)
    {
        this.callbackMoveArea = callbackMoveArea;
        this.eventAreaList = eventAreaList;
        this.callback = callback;
        CreateEventAreaList();
    }

    private void CreateEventAreaList()
    {
        // Order starts at 1, so the keys in childObjectList run from 1 to the number of areas.
        int order = 1;
        foreach (KeyValuePair<int, AreaInfo> item in this.eventAreaList)
        {
            GameObject obj = InstantiateObjects("Prefabs/1_TourItems/new/", "EventAreaButton", this.areaGridObj.gameObject);
            CreateEventAreaButton item2 = obj.GetComponent<CreateEventAreaButton>();
            item2.SetActive( order, item.Value, new Action<int, AreaInfo>(this.SelectArea));
            childObjectList.Add( order, obj.transform );
            order++;
        }
        UIGrid grid = this.areaGridObj.GetComponent<UIGrid>();
        grid.Reposition();
    }

    protected override void Initialize()
    {
        // No button has key 0, so before any activation every tapped button counts as changed.
        activeObjectIndex = 0;
        callbackUpdateIndex = new System.Action<int>( SetMove );
        callbackNewActiveIndex = new System.Action<int>( SetActiveChildObject );
        callbackNewUnActiveIndex = new System.Action<int>( SetUnActiveChildObject );
    }

    private void SetMove( int activeIndex )
    {
        Transform t = childObjectList[ activeIndex ];
        CreateEventAreaButton createEventAreaButton = t.GetComponent<CreateEventAreaButton>();
        AreaInfo areaInfo = createEventAreaButton.GetMyArea();
        callbackMoveArea.Invoke( areaInfo.tour_area_name );
    }

    private void SetActiveChildObject( int activeIndex )
    {
        Transform t = childObjectList[ activeIndex ];
        CreateEventAreaButton createEventAreaButton = t.GetComponent<CreateEventAreaButton>();
        createEventAreaButton.SetActiveObject();
        string areaName = createEventAreaButton.GetMyArea().tour_area_name;
        // The label's position and scale come from the map data of the area being highlighted, so
        // the label follows that area on the map.
        MapData mapData = ObjectManager.Instance.TourRoot2.GetMapData(areaName);

        this.areaNameLabel.gameObject.transform.localPosition = mapData.areaLabelPos;
        this.areaNameLabel.gameObject.transform.localScale = mapData.areaLabelScale;
        this.areaNameLabel.text = areaName;
    }

    private void SetUnActiveChildObject( int unActiveIndex )
    {
        Transform t = childObjectList[ unActiveIndex ];
        CreateEventAreaButton createEventAreaButton = t.GetComponent<CreateEventAreaButton>();
        createEventAreaButton.SetUnActiveObject();
    }

    private void OnPushNormal()
    {
        // Switches back to the normal area set; NormalAreaSelect passes true to switch to events.
        ObjectManager.Instance.TourRoot2.ChangeAreaType(false);
    }

    private void SelectArea( int myIndex, AreaInfo area)
    {
        // Taps are ignored while the list is moving.
        if(onMovedFlg){ return; }

        bool isChanged = false;
        // Unlike the normal list, this neither moves the highlight nor updates activeObjectIndex;
        // it only reports to the callback.
        if ( myIndex != activeObjectIndex )
        {
            isChanged = true;
        }

        callback.Invoke( area, isChanged);
    }
}
