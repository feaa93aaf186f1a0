/*
 * One stage marker on the area map. setActive stores the stage, its character index and the object
 * to notify, then shows a character or boss image, a rank icon from maxGrade, and plays the
 * new-stage animation when flagged. A push sends the stage id to the stored object as
 * onPushStageItem.
 */
using UnityEngine;

public class tour_Make_2_StageItem : common_Controller {
	//////////////////////////////////////////////////
    public GameObject stage_button;
	public string sprt_stageButton;
    
    TourStageInfo mystage;
	int stage_id;
	int chara_num;

    public GameObject charaPlane,rankicon;

    GameObject called_obj;                 
	//////////////////////////////////////////////////
	public void setActive(TourStageInfo i_stg,int i_chara_num,GameObject i_obj){
        called_obj = i_obj;
		mystage = i_stg;
		stage_id = i_stg.id;
		chara_num = i_chara_num;
		// The id is zero-padded to six digits, e.g. id 42 appends 000042.
		name = name + i_stg.id.ToString().PadLeft(6,'0');
		transform.localEulerAngles = Vector3.zero;

		dispStageObject(mystage);
	}
	//////////////////////////////////////////////////
	void dispStageObject(TourStageInfo i_stg){
		Messages.DebugLog("set_stage:"+i_stg.id);

		setCharaImage(i_stg);
		setStageRank(i_stg.maxGrade);

		Messages.DebugLog("new_Stage?" + i_stg.new_stage_effect);
		if(i_stg.new_stage_effect == true){
			animation.Play("anim_new_stage");
		} else {
		}
	}

	void setStageRank(int i_rank){
		Messages.DebugLog("rank"+i_rank);
		// maxGrade 1 to 6 selects D, C, B, A, S and God.
		switch(i_rank){
			case 1:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankD";
				break;
			case 2:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankC";
				break;
			case 3:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankB";
				break;
			case 4:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankA";
				break;
			case 5:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankS";
				break;
			case 6:
				rankicon.GetComponent<UISprite>().spriteName = "result_rankGod";
				break;
			default:
				// Any other grade, such as 0, hides the rank icon.
				rankicon.SetActive(false);
				break;
		}
	}

	//////////////////////////////////////////////////
	void setCharaImage(TourStageInfo i_stg){

        // Status 3 shows the boss image from the boss table; other stages show a band character.
        if (i_stg.stage_status == 3)
        {
            //ボス戦の場合
            BossInfo boss = BossData.bossList[i_stg.boss_id];
            getImageData("Images/Boss4/", boss.getImageName() + ".png", boss.version_id);
        }
        else {
            getImageData("Images/Chara/", getChara(i_stg).getImage_name() + ".png", getChara(i_stg).version);
        }
	}	
	//////////////////////////////////////////////////
	CharaInfo getChara(TourStageInfo i_stg){
        MusicInfo music = MusicData.musicList[i_stg.music_id];

		int band_id = music.band_id;
		int all_chara_num = BandData.bandList[band_id].charaIdIndex.Count;
		// The modulo wraps the map-wide index over the band's characters: with 4 characters,
		// chara_num 5 picks index 1; a band with no characters makes this throw
		// DivideByZeroException.
		int chara_num_inband = chara_num%all_chara_num;

        // charaIdIndex turns the position into a character id, which is then looked up in
        // charaList.
        CharaInfo charaInfo = BandData.bandList[band_id].charaList[BandData.bandList[band_id].charaIdIndex[chara_num_inband]];
                                                                                                    
		return charaInfo;
	}											   
   	public override void setImageData(Texture2D img){

		// The texture is shown on charaPlane's material.
		charaPlane.renderer.material.mainTexture = img;
	}                  
	//////////////////////////////////////////////////
	public void onPushStage(){
		called_obj.SendMessage("onPushStageItem",stage_id,SendMessageOptions.DontRequireReceiver);
    }
}
