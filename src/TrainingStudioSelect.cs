/*
 * Shows the selected band's profile, character models and studio slider on the training screen.
 * SetActive stores the evolution and studio callbacks and starts the training tutorial. When the
 * tutorial finishes, it calls ExecActive to fill in the slider, characters and profile. If the
 * band has just reached max level, SetActive asks at once whether to evolve, and OK hands the band
 * to the evolution callback.
 */
using System;
using UnityEngine;

public class TrainingStudioSelect : common_Controller {
    private BandInfo myBand;

    private UIAtlas myBandAtlas;
    private string myBandAtlasName;
	public Transform t_CharaParentObj;
	public UILabel bandNameLabel;
	public UILabel bandLevelLabel;
	public UILabel bandMaxLevelLabel;
	public UILabel tensionLabel;
	public UILabel soulLabel;
	public SetBandExpGauge bandExpGauge;
	public UISprite bandAttributeIcon;

    public quest_MakeCharaItems makeCharas;

    private Action<BandInfo> callbackEvolButton;

	public TrainingStudioSlider studioSlider;
    private Action<StudioInfo> callbackSelectStudio;


    public void SetActive(BandInfo band, Action<BandInfo> callbackEvolButton, Action<StudioInfo> callbackSelectStudio) {
        myBand = band;

        this.callbackEvolButton = callbackEvolButton;
        this.callbackSelectStudio = callbackSelectStudio;
        GameObject tutorialObj = new GameObject("tutorial");
        SubTutorialController tutorial = tutorialObj.AddComponent<SubTutorialController>();
        tutorial.SetActive(SubTutorialController.TUTORIAL_TYPE.BAND_TRAINING, false,
        		this.ExecActive);

        // The flag is cleared before the prompt opens, so the question is not asked again on the
        // next SetActive.
        if(myBand.isOpenEvolutionModal) {
            myBand.isOpenEvolutionModal = false;
            popOKCancelWindow("バンドのレベルが最大になりました！\n進化させますか？", OnEvolButton, recvNG_Message);
	}
    }

	private void ExecActive(){

        studioSlider.SetActive(callbackSelectStudio);
        CreateBandCharas();
		SetBandProfile();

	}

    private void FinishGetBandAtlas() {
        studioSlider.SetActive(callbackSelectStudio);
        CreateBandCharas();
        SetBandProfile();
    }

    private void CreateBandCharas() {
        // Characters are drawn by playStyle, which BandEvolvController sets from evolvStep after a
        // successful evolution.
        makeCharas.setActive(myBand.id, myBand.playStyle, true);
    }

    private void SetBandProfile() {
        bandNameLabel.text = myBand.name;
        // Level and max level are zero-padded to two digits, so level 5 of 40 shows "05" and "40".
        bandLevelLabel.text = myBand.level.ToString().PadLeft(2, '0');
        bandMaxLevelLabel.text = myBand.maxLevel.ToString().PadLeft(2, '0');
        tensionLabel.text = string.Format("{0:#,0}", myBand.hp);
        soulLabel.text = string.Format("{0:#,0}", myBand.soul);
        // The attribute icon is optional: when the field is unassigned, the attribute lookup is
        // skipped.
        if(bandAttributeIcon != null) {
            OtoAttribute oto = Utility.getAttribute(myBand.zokusei_id);
            bandAttributeIcon.spriteName = SetBandAttributeIconSprite(oto);
        }
        bandExpGauge.SetActive(myBand);
	}

    private string SetBandAttributeIconSprite(OtoAttribute attribute) {
        // Any attribute other than the five listed falls through to an empty sprite name.
        switch(attribute.attribute) {
        case OtoAttribute.ATTRIB.FIRE : {
                return "fire";
        }
        case OtoAttribute.ATTRIB.WATER : {
                return "water";
        }
        case OtoAttribute.ATTRIB.WOOD : {
                return "wood";
        }
        case OtoAttribute.ATTRIB.LIGHT : {
                return "light";
        }
        case OtoAttribute.ATTRIB.DARK : {
                return "dark";
        }
        }
        return string.Empty;
    }

    private void OnEvolButton() {
        if(callbackEvolButton != null) {
            callbackEvolButton(myBand);
        }
    }
}
