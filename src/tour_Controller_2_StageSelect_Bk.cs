/*
 * Lets the player pick a stage of one tour area on a map that a camera pans over. setActive loads
 * the area's map and starts on its last stage. Once endSetMapObject has been called, each frame
 * that this object is still turns a drag into a step of one stage, and a changed index sends the
 * camera to that stage. No new step is taken until cameraMoveEnd is called. A tapped stage goes to
 * the tour root.
 */
using UnityEngine;
using System.Collections.Generic;

public class tour_Controller_2_StageSelect_Bk : common_Controller {
	//////////////////////////////////////////////////
	public GameObject charactor;
    GameObject chara_instance;
	public GameObject tourCamera;
	public bool objectSetEnd = false;

	private int disp_stage_num;
	/// <summary>
	/// Starts at 99 so that the first checked frame sees a change and sends the camera to the
	/// starting stage, unless that index is 99.
	/// </summary>
	private int disp_stage_num_bk = 99;

	public Vector3 camera_pos_add = new Vector3(0f,0.125f,-1.8f);
	private bool camera_moving = false;

	private Vector2 startPos;
	private Vector2 delta;

	public Transform map_parent;
	private GameObject map_obj;

    int area_id;
 	//////////////////////////////////////////////////
  	void Update () {
        checkEnd();
		// Input is read only after endSetMapObject and only while this object's own
		// common_MoveItem is not moving.
		if(objectSetEnd && GetComponent<common_MoveItem>().move_Flg == false){
    		checkMouse();

    		if(disp_stage_num != disp_stage_num_bk){
 		   		cameraMove(disp_stage_num);
		   		disp_stage_num_bk = disp_stage_num;
   			}
    	}
  	}

	//////////////////////////////////////////////////
	public void setActive(int i_area_id){
        map_obj = null;
		callBackButton();

		area_id = i_area_id;

        Dictionary<int, AreaInfo> areaData = ObjectManager.Instance.dataManager.tourDat.tourList;

		// Starts on the area's last stage: with 5 stages the index is 4.
		disp_stage_num = areaData[area_id].stageList.Count-1;
  		makeStageMap(areaData[area_id]);
	}
	//////////////////////////////////////////////////
	void makeStageMap(AreaInfo i_area){
        bool assetbundle_flg = true;
        // Areas below version 1.0 try the built-in prefab first. If it is missing, or the version
        // is 1.0 or higher, the asset bundle is fetched and setAssetsData places the map.
        if(i_area.version < 1.0f)
        {
            Messages.DebugLog("Prefabs/1_TourItems/" + i_area.getMapAreaAssetFile);
            GameObject area = Resources.Load("Prefabs/1_TourItems/MapItem/" + i_area.getMapAreaAsset) as GameObject;
            if(area != null){
                assetbundle_flg = false;
                setStageMap(area);
            }
        }
        if(assetbundle_flg){
            getAssetsData(i_area.getMapAreaAssetFile + ".unity3d" , i_area.version);
        }
	}

	public override void setAssetsData(AssetBundle i_asset){
		AreaInfo area = ObjectManager.Instance.dataManager.tourDat.tourList[area_id];
		GameObject obj = i_asset.Load(area.getMapAreaAsset) as GameObject;
        setStageMap(obj);
	}

    void setStageMap(GameObject i_obj)
    {
        // Clears the earlier map so that only one map stays under map_parent.
        DestroyAllChildren(map_parent);
        map_obj = Instantiate(i_obj) as GameObject;
        setParent_Object(map_parent, map_obj.transform);
        map_obj.GetComponent<tour_Controller_2_StageSelect_Map>().setActive(area_id, gameObject);

    }


	//////////////////////////////////////////////////
	void checkMouse(){
		if(Input.GetMouseButtonDown(0)){
			startPos = Input.mousePosition;

		}else if(Input.GetMouseButton(0)){
			// startPos is reset after each use, so delta is the movement since the previous frame,
			// not since the press. A slow drag may never pass flickThreshold.
			delta = new Vector2(Input.mousePosition.x-startPos.x,Input.mousePosition.y-startPos.y);
			setMoving(delta);
			startPos = Input.mousePosition;

		}else if(Input.GetMouseButtonUp(0)){

		}
	}

	//////////////////////////////////////////////////
	public float flickThreshold = 10f;
	void setMoving(Vector2 i_delta){
		if(camera_moving == false){
			// The larger axis decides. For example, delta (3, -15) gives 225 > 9, so it is
			// vertical, and -15 < -10 steps the index back by one; up and right step forward.
			if(i_delta.y*i_delta.y > i_delta.x*i_delta.x){
				if(i_delta.y>flickThreshold )
				{	Messages.DebugLog("MOVE_UP");
                    disp_stage_num ++;
				}else if(i_delta.y < -flickThreshold ){
					Messages.DebugLog("MOVE_DOWN");
					disp_stage_num --;
				}

			}else{
				if(i_delta.x>flickThreshold )
				{	Messages.DebugLog("MOVE_RIGHT");
					disp_stage_num ++;
				}else if(i_delta.x < -flickThreshold ){
					Messages.DebugLog("MOVE_LEFT");
					disp_stage_num --;
				}
			}
		}

		AreaInfo area = ObjectManager.Instance.dataManager.tourDat.tourList[area_id];

		// The clamp runs even while the camera moves: with 5 stages, 5 becomes 4 and -1 becomes 0.
		if(disp_stage_num > area.stageList.Count-1){
			disp_stage_num = area.stageList.Count-1;
		}else if(disp_stage_num < 0){
			disp_stage_num = 0;
		}
	}
	//////////////////////////////////////////////////
	void cameraMove(int stage_num){
		Messages.DebugLog("CameraMoveTo" + stage_num + ":" + map_obj.GetComponent<tour_Controller_2_StageSelect_Map>().stage_positions[stage_num].localPosition);
		Vector3 cameraTo = map_obj.GetComponent<tour_Controller_2_StageSelect_Map>().stage_positions[stage_num].position;
		Vector3 cameraPos = cameraTo + camera_pos_add;
		tourCamera.GetComponent<common_MoveItem>().local_flg = false;
		tourCamera.GetComponent<common_MoveItem>().MoveTo(cameraPos);
		// Blocks further steps in setMoving until cameraMoveEnd clears it.
		camera_moving = true;
	}

	public void cameraMoveEnd(){
		camera_moving = false;
	}

	public void endSetMapObject(){
		objectSetEnd = true;
	}

    public void onPushBackButton()
    {
        ObjectManager.Instance.TourRoot.OnPushBackButton();
    }

	public void onPushStageItem(int i_stage_id){
		Messages.DebugLog("stage_selected" + i_stage_id);

		callSkillBooster(i_stage_id);
	}

	void callSkillBooster(int i_stage_id){
		// i_stage_id is used as the index into the area's stageList.
		StageInfoBase stage = ObjectManager.Instance.dataManager.tourDat.tourList[area_id].stageList[i_stage_id];
		ObjectManager.Instance.TourRoot.SelectStage(area_id,stage);
	}
}
