/*
 * Shows a rare or soundoll badge and a remaining-time label for an extra gift stage found in
 * ExtraStages.ex_gift_stage by stage id. For a quest it checks the quest's first stage, then falls
 * back to the first gift entry whose quest_id matches. Each call hides both badges and clears the
 * label before deciding.
 */
using UnityEngine;

public class quest_MakeExtraIcons : MonoBehaviour {
	
	public GameObject icon_rare;
	public GameObject icon_soundoll;
	public UILabel lbl_remine;
	
	bool checkflg = false;
	
	public void setActive(StageInfoBase i_stage){
		icon_rare.SetActive(false);
		icon_soundoll.SetActive(false);
		if(lbl_remine != null){
			lbl_remine.text = string.Empty;
		}
		checkflg = false;
		if(ExtraStages.ex_gift_stage.ContainsKey(i_stage.id))
		{
			ExtraStageInfo extra = ExtraStages.ex_gift_stage[i_stage.id];
			setExtrainfo(extra);
			checkflg = true;
		}
	}
	
	public void setActive(QuestInfo i_quest){
		icon_rare.SetActive(false);
		icon_soundoll.SetActive(false);
		if(lbl_remine != null){
			lbl_remine.text = string.Empty;
		}
		checkflg = false;
			if(i_quest.stageList != null && i_quest.stageList.Count > 0)
			{

				setActive(i_quest.stageList[i_quest.stageIDs[0]]);
			}
			
			if(!checkflg)
			{
				foreach(var obj in ExtraStages.ex_gift_stage)
				{
					if(obj.Value.quest_id == i_quest.id)
					{
						setExtrainfo(obj.Value);
						checkflg = true;
						break;
					}
				}
			}
		
	}
	
	public void setActive(BandInfo i_band){
	}
	
	private void setExtrainfo(ExtraStageInfo i_extra){
		Messages.DebugLog("setExtrainfo");
		icon_rare.SetActive(false);
		icon_soundoll.SetActive(false);
		if(lbl_remine != null){
			lbl_remine.text = string.Empty;
		}
		// Time left is limitTime minus the server-adjusted current time.
		int remaing_days = i_extra.limitTime.Subtract( System.DateTime.Now.Add(UserData.seaver_date_diff) ).Days;
		int remaing_hours = i_extra.limitTime.Subtract( System.DateTime.Now.Add(UserData.seaver_date_diff) ).Hours;
		int remaing_minutes = Mathf.FloorToInt((float)i_extra.limitTime.Subtract( System.DateTime.Now.Add(UserData.seaver_date_diff) ).Minutes);
		// Badge and label appear only with at least one full minute left; the label uses the
		// largest non-zero unit, e.g. 2 days 5 hours shows days and 0 days 3 hours shows hours.
		if(i_extra.limitTime.Subtract( System.DateTime.Now.Add(UserData.seaver_date_diff) ).TotalMinutes >= 1){
			// extra_type 1 shows the rare badge, 2 the soundoll badge; any other value shows
			// neither.
			switch(i_extra.extra_type){
			case 1:
				icon_rare.SetActive(true);
				break;
			case 2:
				icon_soundoll.SetActive(true);
				break;
			}
			if(lbl_remine != null){
				if(remaing_days != 0){
					lbl_remine.text = "あと" + remaing_days + "日"; 
				}else if(remaing_hours != 0){
					lbl_remine.text = "あと" + remaing_hours + "時間"; 
				}else{
					lbl_remine.text = "あと" + remaing_minutes + "分"; 
				}
			}
		}
		
	}
}
