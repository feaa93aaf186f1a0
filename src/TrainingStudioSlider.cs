/*
 * Runs a horizontal pager of training studios and tracks the centred one in activeStudioIndex.
 * SetActive builds one item per studio, jumps to the last studio the user's soundoll can afford,
 * and updates the prev and next buttons. Free dragging is checked every WAIT_TIME seconds by
 * CheckActiveStudio, which picks the item nearest the centre. Button paging is started by
 * SetStudioPos and animated by Update in steps of a fifth of a cell, with dragging disabled.
 * Pressing the centred item passes its studio to the callback only when the user has enough
 * soundoll.
 */
using UnityEngine;
using System;

public class TrainingStudioSlider : common_Controller {

	private const float WAIT_TIME = 0.2f;

	private const int PREV = -1;
	private const int NEXT = 1;

	private StudioInfo[] myStudioArray;
	public int activeStudioIndex;
	public int maxStudioIndex;

	private Action<StudioInfo> callbackSelectStudio;

    public GameObject studioParentObj;
    public Transform t_DraggablePanel;
    private UIPanel draggedPanel;
    private Vector3 dragPosBk;
    private float now_time;
    public GameObject prevStudioButton;
    public GameObject nextStudioButton;
	Vector3 moveX = Vector3.zero;
	bool moveFlg = false;
	float endX = 0;
	float totalMoveX = 0;

    public void SetActive(Action<StudioInfo> callback) {
        callbackSelectStudio = callback;

        draggedPanel = t_DraggablePanel.GetComponent<UIPanel>();

        int listCount = ObjectManager.Instance.dataManager.studioDat.studioList.Count;
        myStudioArray = new StudioInfo[listCount];
        maxStudioIndex = myStudioArray.Length - 1;

        CreateStudioItems();

        // Set to a value no real index has, so SetMainStudio's change check passes on the first
        // call.
        activeStudioIndex = 9999;

        int mainIndex = 0;
        // Keeps the last index the user can afford. For example, costs 0, 100 and 500 with 300
        // soundoll give index 1. If nothing is affordable, index 0 is shown.
        for(int i = 0; i < myStudioArray.Length; ++i) {
            if(UserData.soundoll >= myStudioArray[i].needSoundoll){
                mainIndex = i;
            }
        }
        DispMainStudio(mainIndex);

        SetActivePageButton();
    }

    private void CreateStudioItems() {
        int index = 0;

        foreach(var data in ObjectManager.Instance.dataManager.studioDat.studioList) {
            GameObject studio = this.InstantiateObjects("Prefabs/2_BandItems/1_Training/", "121_StudioItem", studioParentObj);
            studio.GetComponent<CreateStudioItem>().SetActive(index ,data.Value, OnPushStudioItem);
            // Array order follows the studio dictionary's enumeration order, and each item
            // receives the same index it holds here.
            myStudioArray[index] = data.Value;
            index ++;
        }
        StartCoroutine(this.wait_reposition(studioParentObj));
    }
    private void OnPushStudioItem() {
        // Reads the currently centred studio, not any value passed by the pressed item.
        StudioInfo studioInfo = myStudioArray[activeStudioIndex];

        if(UserData.soundoll >= studioInfo.needSoundoll) {
            Messages.DebugLog("soundoll clear");
            callbackSelectStudio(studioInfo);
        }
        else {
            popErrorWindow("サウンドルが足りません");
        }
    }

    void Start() {
        // Baseline for CheckActiveStudio; any later difference from this position is treated as
        // movement.
        dragPosBk = t_DraggablePanel.localPosition;
    }

    private void DispMainStudio(int studioIndex) {
        Vector3 Sample = t_DraggablePanel.localPosition;
        // Pages sit one cellWidth apart, so index n is shown by moving the panel to -cellWidth*n.
        // For example, cellWidth 300 and index 2 give x = -600.
        Sample.x = -studioParentObj.GetComponent<UIGrid>().cellWidth * studioIndex;
        t_DraggablePanel.localPosition = Sample;

        Vector4 tmp = draggedPanel.clipRange;
        // The clip range moves the opposite way so the visible window stays over the shifted
        // content.
        tmp.x = t_DraggablePanel.localPosition.x * -1;
        draggedPanel.clipRange = tmp;

        // Resetting the baseline stops CheckActiveStudio from treating this jump as a drag.
        dragPosBk = t_DraggablePanel.localPosition;

        SetMainStudio(studioIndex);
    }

    private void SetMainStudio(int studioIndex) {
        if(activeStudioIndex != studioIndex) {
            activeStudioIndex = studioIndex;
            SetStudioDetail();
        }
        Messages.DebugLog("activeStudioIndex = " + activeStudioIndex);
        SetActivePageButton();
    }


    void Update() {
        checkEnd();
        if(moveFlg ) {
            // Each frame moves the panel by moveX until the total distance reaches endX. It then
            // snaps exactly onto the active studio's cell and re-enables dragging.
            if(totalMoveX < endX) {
                // Because moveX is subtracted, NEXT moves the panel left. For example, cellWidth
                // 300 gives steps of 60, and the snap follows after five of them.
                t_DraggablePanel.localPosition -= moveX;
                Vector4 tmp = draggedPanel.clipRange;
                tmp.x = -t_DraggablePanel.localPosition.x;
                draggedPanel.clipRange = tmp;

                totalMoveX += Mathf.Abs(moveX.x);
            }
            else {
                Vector3 Sample = t_DraggablePanel.localPosition;
                float pos = (studioParentObj.GetComponent<UIGrid>().cellWidth * activeStudioIndex);
                t_DraggablePanel.localPosition = new Vector3(-pos, Sample.y, Sample.z);

                Vector4 tmp = draggedPanel.clipRange;
                tmp.x = -t_DraggablePanel.localPosition.x;
                draggedPanel.clipRange = tmp;

                t_DraggablePanel.GetComponent<UIDraggablePanel>().enabled = true;
                moveFlg = false;
            }
        }

        // now_time counts down from WAIT_TIME, so the centre check runs about every 0.2 seconds
        // instead of every frame.
        now_time -= Time.deltaTime;
        if(now_time < 0) {
            now_time = WAIT_TIME;
            CheckActiveStudio();
        }
    }

    private void CheckActiveStudio() {
        // Skipped during button paging, so only drags change the active studio here.
        if(t_DraggablePanel.localPosition != dragPosBk && !moveFlg) {
            float tmp_pos = 999999;
            Transform tmp_obj = null;
            int tmp_index = 0;
            for(int i = 0; i < studioParentObj.transform.childCount; i++) {
                Transform studio_obj = studioParentObj.transform.GetChild(i);
                if(studio_obj.GetComponent<CreateStudioItem>() != null) {
                    // Each item's distance from the panel centre combines the panel, grid and item
                    // offsets, and the nearest item becomes active. Children without
                    // CreateStudioItem are ignored.
                    float pos = Mathf.Abs(t_DraggablePanel.localPosition.x + studioParentObj.transform.localPosition.x + studio_obj.localPosition.x);
                    if(pos < tmp_pos) {
                        tmp_obj = studio_obj;
                        tmp_index = studio_obj.GetComponent<CreateStudioItem>().GetMyIndex();
                        tmp_pos = pos;
                    }
                }
            }

            if(tmp_obj != null) {
                SetMainStudio(tmp_index);
            }
            // Stored as the new baseline, so an unmoved panel is not checked again.
            dragPosBk = t_DraggablePanel.localPosition;
        }
    }

    private void SetStudioDetail() {
    }

    private void OnPushPrevStudio() {
        // The target index is applied at once while the slide animation is still running, so the
        // page buttons update before the movement ends.
        int studioIndex = activeStudioIndex - 1;
        SetStudioPos(PREV);
        SetMainStudio(studioIndex);
    }
    private void OnPushNextStudio() {
        int studioIndex = activeStudioIndex + 1;
        SetStudioPos(NEXT);
        SetMainStudio(studioIndex);
    }

    private void SetStudioPos(int val) {
        totalMoveX = 0;
        // endX keeps its sign only long enough to give moveX its direction. It then becomes the
        // absolute distance that Update compares against.
        endX = studioParentObj.GetComponent<UIGrid>().cellWidth * val;
        float per = endX / 5;
        moveX = new Vector3(per, 0, 0);
        endX = Mathf.Abs(endX);

        t_DraggablePanel.GetComponent<UIDraggablePanel>().enabled = false;
        moveFlg = true;
    }

// SetButton
    private void SetActivePageButton() {
        // Prev is hidden on the first studio and next on the last, so the buttons offer no page
        // before the first or after the last studio.
        if(activeStudioIndex == 0) {
            prevStudioButton.SetActive(false);
        }
        else {
            prevStudioButton.SetActive(true);
        }

        if(activeStudioIndex == maxStudioIndex) {
            nextStudioButton.SetActive(false);
        }
        else {
            nextStudioButton.SetActive(true);
        }
    }
}
