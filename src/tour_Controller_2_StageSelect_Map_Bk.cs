/*
 * Lays out the stage map of one area. In stageIDs order, every stage takes the prefab picked from
 * its stage_status (status 3 uses Boss, 4 uses Hard, anything else Normal) and is moved onto the
 * slot of the same index, whose existing children are destroyed. The setActive caller is told
 * endSetMapObject after placement and receives each forwarded onPushStageItem.
 */
using UnityEngine;

public class tour_Controller_2_StageSelect_Map_Bk : common_Controller {
    //////////////////////////////////////////////////
	public GameObject[] stage_objects;
	public Transform[]  stage_positions;
	GameObject called_obj;

    int area_id;
    //////////////////////////////////////////////////
	private enum stageObj_type{
		Normal		=	0,
		Boss	 	=	1,
		Hard		=	2,
	}
    //////////////////////////////////////////////////
    public void setActive(int i_area_id, GameObject i_obj)
    {
		called_obj = i_obj;

		area_id = i_area_id;
		transform.localEulerAngles = Vector3.zero;
  		makeStageItems(ObjectManager.Instance.dataManager.tourDat.tourList[area_id]);
    }
    //////////////////////////////////////////////////
	void makeStageItems(AreaInfo i_area){
		GameObject instance = null;
		int chara_num = 0;
    	for(int i=0;i<i_area.stageIDs.Count;i++){
			int stage_id_item = i_area.stageIDs[i];

        	// A stage with no matching slot gets an error log and is left out.
        	if(i < stage_positions.Length){
				int stage_type = 0;
				switch(i_area.stageList[stage_id_item].stage_status){
					case 3:
						stage_type = (int)stageObj_type.Boss;
						break;
					case 4:
						stage_type = (int)stageObj_type.Hard;
						break;
					default:
						stage_type = (int)stageObj_type.Normal;
						break;
				}
				Messages.DebugLog("diff:" + i_area.stageList[stage_id_item].stage_status + "->type:" +stage_type);
 				instance = Instantiate(stage_objects[stage_type]) as GameObject;
   				setParent_Object(transform,instance.transform); 
				// Destroy is deferred to the end of the frame, so the children counted here remain
				// in place during the loop.
				for(int j=0;j<stage_positions[i].childCount;j++){
					Destroy(stage_positions[i].GetChild(j).gameObject);
				}
            	instance.transform.localPosition = stage_positions[i].localPosition;
				instance.GetComponent<tour_Make_2_StageItem>().setActive(i_area.stageList[stage_id_item],chara_num,called_obj);
                // Boss stages leave the counter unchanged: with statuses 3, 1, 1 the values passed
                // are 0, 0 and 1.
                if(i_area.stageList[stage_id_item].stage_status != 3)
				{
					chara_num ++;
				}
        	}else{
				Debug.LogError("オブジェクトが登録されていませんよ！");
        	}
		}
		// Sent with DontRequireReceiver, so a caller lacking this method causes no error.
		called_obj.SendMessage("endSetMapObject",SendMessageOptions.DontRequireReceiver);
	}

	public void onPushStageItem(int i_stage_id){
		Messages.DebugLog("contain" + i_stage_id);
		called_obj.SendMessage("onPushStageItem",i_stage_id,SendMessageOptions.DontRequireReceiver);
	}
}
