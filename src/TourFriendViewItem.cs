/*
 * One row in the support list: setActive fills the labels and leader card view from a SupportInfo
 * and keeps it, and a push hands that same SupportInfo back through the callback.
 */
using UnityEngine;
using System;

public class TourFriendViewItem : common_Controller {

    public UILabel isFriend, userName, userProfile;
    public UILabel cardName, cardLevel, friendPoint;
    public BromideMakeCardOne leaderCard;

    private SupportInfo myData;
    private Action<SupportInfo> CallBack;

    public void setActive(SupportInfo support, Action<SupportInfo> callback)
    {
        CallBack = callback;
        myData = support;
        name = name + support.id;
        isFriend.text = "Friend";
        userName.text = support.friend_name;
        userProfile.text = support.friend_text;
        cardName.text = support.leaderCard.name;
        cardLevel.text = support.leaderCard.level.ToString();
        // A supportPoint of 30 is shown as 30pt.
        friendPoint.text = support.supportPoint + "pt";
        leaderCard.setActive(support.leaderCard, 0, gameObject);
    }

    public void OnPushButton()
    {
        CallBack.Invoke(myData);
    }
}
