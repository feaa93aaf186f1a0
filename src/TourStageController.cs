/*
 * The stage selection screen for one tour area. setActive looks the area up in the tour data and
 * builds the rotating stage dial from it. A pushed stage goes to TourRoot.SelectStage at once when
 * its music's band is open; otherwise an enroll-band prompt is made first and its completion
 * resumes with the remembered stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourStageController : common_Controller {
    //////////////////////////////////////////////////
    public TourStageRotateItemController rotateStge;

    private TourStageInfo setStage;

    //////////////////////////////////////////////////
    public void setActive(int i_area_id)
    {
        callBackButton();
        // The area id must be a key of tourList, or the lookup throws KeyNotFoundException.
        Dictionary<int, AreaInfo> areaData = ObjectManager.Instance.dataManager.tourDat.tourList;
        makeStageDial(areaData[i_area_id]);
    }
    //////////////////////////////////////////////////
    void makeStageDial(AreaInfo i_area)
    {
        rotateStge.setActive(i_area, ChangeActiveNum, onPushStageItem);
    }

    void Update()
    {
        checkEnd();
    }

    public void onPushBackButton()
    {
        // The dial is hidden before TourRoot handles the back step.
        rotateStge.HideDial();
        ObjectManager.Instance.TourRoot.OnPushBackButton();
    }

    public void ChangeActiveNum(int num)
    {

    }

    public void onPushStageItem(System.Object stage_obj)
    {
        Messages.DebugLog("onPushStageItem");
        // The stage is kept in a field so endEnrollBand can resume with it after the prompt.
        setStage = stage_obj as TourStageInfo;
        int band_id = MusicData.musicList[setStage.music_id].band_id;
        if (BandData.bandList[band_id].open_flg)
        {
            execPushStage(setStage);
        }
        else
        {
            enrollBand(band_id);
        }
    }
    void enrollBand(int i_band_id)
    {
        InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", this.gameObject);
        // The prompt is found as a direct child named 00_EnrollBand, so the prefab must keep that
        // name.
        transform.FindChild("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive(i_band_id, endEnrollBand);
    }
    void endEnrollBand(int i_band_id)
    {
        // The band id passed back is not needed; the stored stage already fixes what to open.
        execPushStage(setStage);
    }

    public void execPushStage(TourStageInfo stage)
    {
        Messages.DebugLog("execPushStage" + stage.id);
		ObjectManager.Instance.TourRoot.SelectStage(stage.area_id,stage);
    }
}
