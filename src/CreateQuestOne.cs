using System;
using UnityEngine;

/// <summary>
/// A stage's button on a stage list: its number in the area ("area-stage"), name, music and
/// jacket, stamina, clear condition, and new and cleared marks. Pushing it chooses the stage; its
/// ranking button opens the stage's ranking.
/// </summary>
public class CreateQuestOne : MonoBehaviour
{
	public UISprite bgSprite;
	public string[] bgSpriteNames = { "quest_bg_1", "quest_bg_2" };
	public UISprite jacketSprite;
	public UILabel numberLabel;
	public UILabel stageNameLabel;
	public UILabel musicTitleLabel;
	public UILabel staminaLabel;
	public UILabel clearLabel;
	public GameObject newFlg;
	public GameObject clearFlg;

	TourStageInfo myStage;
	string branch_str;
	Action<StageInfoBase> callbackSelect;
	Action<TourStageInfo, string> callbackRanking;

	public void SetActive(int in_bgIdx, int in_areaBranch, UIAtlas in_jacketAtlas, TourStageInfo in_stage, Action<StageInfoBase> in_select, Action<TourStageInfo, string> in_ranking)
	{
		myStage = in_stage;
		callbackSelect = in_select;
		callbackRanking = in_ranking;
		branch_str = in_areaBranch + "-" + in_stage.branch_number;
		name += in_bgIdx.ToString().PadLeft(4, '0');

		bgSprite.spriteName = bgSpriteNames[in_bgIdx % bgSpriteNames.Length];
		numberLabel.text = branch_str;
		stageNameLabel.text = in_stage.name;
		MusicInfo music;
		if (MusicData.musicList.TryGetValue(in_stage.music_id, out music))
		{
			musicTitleLabel.text = music.title;
			jacketSprite.atlas = in_jacketAtlas;
			jacketSprite.spriteName = music.jacket_name;
		}
		staminaLabel.text = in_stage.useStm.ToString();
		clearLabel.text = Messages.GetChallengeText(in_stage.clearType, in_stage.clearPoint);
		newFlg.SetActive(in_stage.isNew);
		clearFlg.SetActive(in_stage.isCleard);
	}

	void OnPushStage()
	{
		callbackSelect(myStage);
	}

	void OnPushRanking()
	{
		callbackRanking(myStage, branch_str);
	}
}
