/*
 * Lets the player pick a support for a stage. setActive stores the stage and area id, then asks
 * getInfo for the support list, and GetSupportList either builds one TourFriendViewItem per entry
 * under gridObj or, when the list is empty, goes straight to SelectSupport. Pushing an item opens
 * a TourFriendSelectModal whose answer comes back to SelectSupport, which hands the stage and
 * support to TourRoot only on confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourFriendSelectController : common_Controller {
	//////////////////////////////////////////////////
    StageInfoBase stage;
    int area_id;
    List<SupportInfo> supportDat;

    public tour_GetSupportInfo getInfo;
    public GameObject SupportItemPrefab;
    public Transform gridObj;
    public GameObject SelectPrefab;
    //////////////////////////////////////////////////
	public void setActive(StageInfoBase i_stage,int i_area_id){
        stage = i_stage;
        area_id = i_area_id;
        callBackButton();
        getInfo.GetSupportInfo(GetSupportList);
	}
    void GetSupportList(List<SupportInfo> support)
    {
        supportDat = support;
        if (supportDat.Count == 0)
        {
            // With no supports the chooser is skipped: a freshly constructed SupportInfo is
            // confirmed at once and sent to TourRoot.
            SelectSupport(true, new SupportInfo());
        }
        else
        {
            MakeSupportItem(supportDat);
        }
    }
    public void BoosterModalHide()
    {
        // Leaving on modal hide only happens when there were no supports; supportDat must already
        // have been set by GetSupportList.
        if (supportDat.Count == 0)
        {
            onPushBackButton();
        }
    }

    void MakeSupportItem(List<SupportInfo> supportlist)
    {
        // Old rows are removed first so a second list does not stack on the first.
        DestroyAllChildren(gridObj);
        foreach (SupportInfo _info in supportlist)
        {
            GameObject obj = Instantiate(SupportItemPrefab) as GameObject;
            setParent_Object(gridObj, obj.transform);
            obj.GetComponent<TourFriendViewItem>().setActive(_info,PushSupportButton);
        }
        // Repositioning is started after every row has been parented to the grid.
        StartCoroutine(wait_reposition(gridObj.gameObject));
    }

    void PushSupportButton(SupportInfo support)
    {
        GameObject obj = Instantiate(SelectPrefab) as GameObject;
        setParent_Object(transform, obj.transform);
        // The band is reached through the stage's music so the modal can show the card value for
        // that band.
        MusicInfo music = MusicData.musicList[stage.music_id];
        BandInfo band = BandData.bandList[music.band_id];
        obj.GetComponent<TourFriendSelectModal>().setActive(support,band, SelectSupport);
    }

    void SelectSupport(bool selected,SupportInfo support)
    {
        // A cancel does nothing, leaving the list open for another pick.
        if (selected == true){
            ObjectManager.Instance.TourRoot.SelectFriend(stage, support);
        }
    }

	public void onPushBackButton(){
		ObjectManager.Instance.TourRoot.OnPushBackButton();
	}

	void Update(){
		checkEnd();
	}
}
