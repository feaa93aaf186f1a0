/*
 * Lists the normal areas as a scrollable row of buttons on top of ScrollController. SetActive
 * builds one button per area with 1-based keys in childObjectList and sets tutorial-related
 * visibility. Initialize wires the base class's index callbacks to map movement and highlighting.
 * A tap moves the highlight itself, reports the area and whether it changed, and saves the tapped
 * index. A debug toggle swaps the area slider for the map scroll buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NormalAreaSelect : ScrollController
{
    public Transform areaGridObj;
    public UILabel areaNameLabel;
    public GameObject   eventButton;
    List<KeyValuePair<int,AreaInfo>>    normalAreaList;
    Action<AreaInfo, bool> callback;
    System.Action<string> callbackMoveArea;

    bool debug_isMapScroll = false;
    public GameObject debug_AreaSliderObject;
	public GameObject tutorialItem;


	public void SetActive( System.Action<string> callbackMoveArea, List<KeyValuePair<int,AreaInfo>> normalAreaList, System.Action<AreaInfo, bool>  callback)
    {
        callBackButton(false);

        this.callbackMoveArea = callbackMoveArea;
        this.normalAreaList = normalAreaList;
        this.callback = callback;
        CreateNormalAreaList();

        // While the tutorial is unfinished, the event button is hidden.
        if ( eventButton != null && gameConfig.endTutorialMode == false )
        {
            // すぐに見えるとマズそうなので一旦非表示に
            eventButton.SetActive( false );
        }
        
		// The tutorial item is shown only while the tutorial mode has not ended.
		if( !gameConfig.endTutorialMode ){
			tutorialItem.SetActive(true);}
		else{
			tutorialItem.SetActive(false);
		}
    }

    private void CreateNormalAreaList()
    {
        // Keys start at 1, so they match the order of areas in normalAreaList.
        int order = 1;
        foreach (KeyValuePair<int, AreaInfo> item in this.normalAreaList)
        {
            GameObject obj = InstantiateObjects("Prefabs/1_TourItems/new/", "NormalAreaButton", this.areaGridObj.gameObject);
            CreateNormalAreaButton item2 = obj.GetComponent<CreateNormalAreaButton>();
            item2.SetActive( order, item.Value, new Action<int, AreaInfo>(this.SelectArea));
            childObjectList.Add( order, obj.transform );
            order++;
        }

        UIGrid grid = this.areaGridObj.GetComponent<UIGrid>();
        grid.Reposition();
    }

    protected override void Initialize()
    {
        // Key 0 belongs to no button, so the active index points at no button until one is
        // activated.
        activeObjectIndex = 0;
        callbackUpdateIndex = new System.Action<int>( SetMove );
        callbackNewActiveIndex = new System.Action<int>( SetActiveChildObject );
        callbackNewUnActiveIndex = new System.Action<int>( SetUnActiveChildObject );
    }

    private void SetMove( int activeIndex )
    {
        Transform t = childObjectList[ activeIndex ];
        CreateNormalAreaButton createNormalAreaButton = t.GetComponent<CreateNormalAreaButton>();
        AreaInfo areaInfo = createNormalAreaButton.GetMyArea();
        callbackMoveArea.Invoke( areaInfo.tour_area_name );
    }

    private void SetActiveChildObject( int activeIndex )
    {
        Transform t = childObjectList[ activeIndex ];
        CreateNormalAreaButton createNormalAreaButton = t.GetComponent<CreateNormalAreaButton>();
        createNormalAreaButton.SetActiveObject();

        AreaInfo normalArea = createNormalAreaButton.GetMyArea();
        string areaName = normalArea.tour_area_name;
        MapData mapData = ObjectManager.Instance.TourRoot2.GetMapData(areaName);

        // Unlike the event list, only the label text is set here; its position and scale are not
        // changed.
        this.areaNameLabel.text = areaName;
    }

    private void SetUnActiveChildObject( int unActiveIndex )
    {
        Transform t = childObjectList[ unActiveIndex ];
        CreateNormalAreaButton createNormalAreaButton = t.GetComponent<CreateNormalAreaButton>();
        createNormalAreaButton.SetUnActiveObject();
    }

    private void OnPushEvent()
    {
        // Switches to the event area set; EventAreaSelect passes false to switch back.
        ObjectManager.Instance.TourRoot2.ChangeAreaType(true);
    }

    private void SelectArea( int myIndex, AreaInfo area)
    {
        // Taps are ignored while the list is moving.
        if(onMovedFlg){ return; }

        bool isChanged = false;

        // The old button is unhighlighted before the new one is highlighted and before
        // activeObjectIndex is updated, so the old index is still the one being cleared.
        if ( myIndex != activeObjectIndex )
        {
            SetUnActiveChildObject( activeObjectIndex );
            SetActiveChildObject( myIndex );

            activeObjectIndex = myIndex;
            isChanged = true;
        }

        callback.Invoke( area, isChanged);

        //最後に選んだエリアを保存
        UserData.lastAreaSelectNo = myIndex;
    }

    private void Debug_ChangeButton()
    {
        // Each call flips between the area slider and the map scroll debug buttons.
        if ( debug_isMapScroll == false )
        {
            this.debug_AreaSliderObject.SetActive( false );
            ObjectManager.Instance.TourRoot2.DebugMapScrollButton( true );
            debug_isMapScroll = true;
        }
        else
        {
            this.debug_AreaSliderObject.SetActive( true );
            ObjectManager.Instance.TourRoot2.DebugMapScrollButton( false );
            debug_isMapScroll = false;
        }
    }
}
