/*
 * A confirmation modal for one support. setActive shows the modal and fills it with the support's
 * leader card: an instantiated card view, the supporter and card names, level, tension, leader
 * skill, and a value computed for the band's zokusei_id. OK and Cancel report true or false
 * together with the same support, then hide the modal.
 */
using UnityEngine;
using System;

public class TourFriendSelectModal : common_Controller {

    Action<bool, SupportInfo> CallBack;
    SupportInfo mySupport;

    ///////////////////////////////////////////
    /// 
    //Friend情報
    public Transform cardRoot;
    public GameObject cardPrefab;
    public UILabel suppoerterName, leaderCardName, labelLevel, labelTension, labelActiveSoul;

    public UILabel SkillName, SkillEffect;

    //////////////////////////////////////////////////
	public void setActive(SupportInfo support,BandInfo band,Action<bool, SupportInfo> callback){
        CallBack = callback;
        mySupport = support;
        onModal_Appear();
        SetSupportInfo(mySupport,band);
	}

    void SetSupportInfo(SupportInfo support,BandInfo band)
    {     

        //リーダーカード情報表示。
        GameObject obj = Instantiate(cardPrefab) as GameObject;
        setParent_Object(cardRoot, obj.transform);
        obj.GetComponent<BromideMakeCardOne>().setActive(support.leaderCard, 0, gameObject);

        suppoerterName.text = support.friend_name;
        leaderCardName.text = support.leaderCard.name;
        labelLevel.text = support.leaderCard.level.ToString();
        labelTension.text = support.leaderCard.tension.ToString();
        // This value depends on the band passed to setActive, so the same card can show different
        // numbers for different bands.
        labelActiveSoul.text = support.leaderCard.activesSul(band.zokusei_id).ToString();
        SkillName.text = support.leaderCard.leaderSkill.name;
        SkillEffect.text = support.leaderCard.leaderSkill.description;
    }

    public void OnPushOKButton()
    {
        // The callback runs before the hide, so the receiver acts while the modal is still shown.
        CallBack.Invoke(true, mySupport);
        onModal_Hide();
    }

    public void OnPushCancelButton()
    {
        CallBack.Invoke(false, mySupport);
        onModal_Hide();
    }
}
