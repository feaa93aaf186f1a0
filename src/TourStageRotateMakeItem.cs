/*
 * A dial item for one tour stage. setActive keeps the stage, its dial angle and a callback, then
 * fills the assigned labels with the music title, band name, clear and challenge texts, soul,
 * stamina and stage name, looked up through the music and band tables. The new and cleared markers
 * are set from the stage's flags, and a push sends the stored stage to the callback.
 */
using UnityEngine;
using System;

public class TourStageRotateMakeItem : TourRotateDialMakeItem {

    TourStageInfo tourStage;

    public UILabel labelMusic;
    public UILabel labelBandName;
    public UILabel labelSoul;
    public UILabel labelClear;
    public UILabel labelChallenge;
    public UILabel labelUseStamina;
    public UILabel labelStageTitle;

    Action<TourStageInfo> CallBack;

    public GameObject clearFlgObj,newFlgObj;

    public TourStageInfo GetStage
    {
        get{
            return tourStage;
        }
    }

    void Awake () {
        base.Awake();
    }

	public void setActive(TourStageInfo stage,int angle,Action<TourStageInfo> callback){
		tourStage = stage;
		myAngle = angle;
        name = name + stage.id;
        this.CallBack = callback;
		DispStageInfo(tourStage);
	}

    void DispStageInfo(TourStageInfo stage)
    {
        MusicInfo music = MusicData.musicList[stage.music_id];

        // Each label is optional; any left unassigned in the prefab is skipped.
        if (labelMusic != null)
        {
            labelMusic.text = music.title;
        }
		if (labelBandName != null) {
			string bandName = BandData.bandList[music.band_id].name;
        	labelBandName.text = bandName;
    	}
        if (labelClear != null)
        {
            // Clear and challenge texts both come from Messages.GetChallengeText with a type and
            // point pair.
            labelClear.text = Messages.GetChallengeText(stage.clearType, stage.clearPoint);
        }
        if (labelChallenge != null)
        {
            labelChallenge.text = Messages.GetChallengeText(stage.challengeType,stage.challengePoint);
        }
        if (labelSoul != null)
        {
            labelSoul.text = stage.stage_soul.ToString();
        }

        if (labelUseStamina != null)
        {
            labelUseStamina.text = stage.useStm.ToString();
        }

        if (labelStageTitle != null)
        {
            labelStageTitle.text = stage.name;
        }

        // Unlike the labels, these two objects are not null-checked and must be assigned.
        newFlgObj.SetActive(stage.isNew);
        clearFlgObj.SetActive(stage.isCleard);
    }

    public override void OnPushed()            
    {
        this.CallBack.Invoke(this.tourStage);
    }
}
