/*
 * Shows another user's profile in a room. SetActive stores the context, target user and friend
 * flag and requests the profile through context.roomConnect. The reply callback fills the text
 * labels, the first deck's cards, the soul counts and the leader attribute, then shows either the
 * friend or the guest buttons. Friend request and release go through a confirmation window and the
 * friend data connection; a successful release runs the optional callback and switches to the
 * guest buttons. The mail button opens a SendMailModal for the same user unless a modal is already
 * appearing.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomUserProfileModal : PrefabBehaviour
{
    private RoomContext context;
    private DeckInfo deckInfo;
    private bool isFriend;

    [SerializeField]
    private UILabel user_rank;
    [SerializeField]
    private UILabel user_degree;
    [SerializeField]
    private UILabel user_nickName;
    [SerializeField]
    private UILabel user_comment;
    [SerializeField]
    private BromideMakeCardOne[] deckCards;
    [SerializeField]
    private UILabel[] soul;
    [SerializeField]
    private UILabel mainCardLevel;
    [SerializeField]
    private UILabel mainCardName;
    [SerializeField]
    private UISprite leaderAttributeSprite;
    [SerializeField]
    private GameObject friendIcon;
    [SerializeField]
    private GameObject guestObjects;
    [SerializeField]
    private GameObject friendObjects;

    private long targetUserId;
    private Action callback;

    public void SetActive(RoomContext in_context, long in_targetUserId, bool in_isFriend)
    {
        context = in_context;
        targetUserId = in_targetUserId;
        isFriend = in_isFriend;
        context.roomConnect.GetProfile(in_targetUserId, GetVisitedUserDataSuccessedCallBack);
    }

    /// <summary>
    /// Works like the overload above, but also keeps a callback that OnRequestFriendDeleteSuccess
    /// runs after a successful release.
    /// </summary>
    public void SetActive(RoomContext in_context, long in_targetUserId, bool in_isFriend, Action in_callback)
    {
        context = in_context;
        targetUserId = in_targetUserId;
        isFriend = in_isFriend;
        context.roomConnect.GetProfile(in_targetUserId, GetVisitedUserDataSuccessedCallBack);
        this.callback = in_callback;
    }

    private void GetVisitedUserDataSuccessedCallBack(object in_data)
    {
		// A null reply is logged and ends handling, leaving every label unset.
		if (in_data == null)
		{
			AppDebug.LogError("JSONのパースに失敗しました。(GetVisitedUserDataSuccessedCallBack)", "Develop");
			return;
		}
		// The same reply is read twice: wrapped in MiniJsonData for the text fields, and as a raw
		// dictionary for the deck.
		AppData appData = new MiniJsonData(in_data);
		this.SetVisitedUserData(appData);
		this.SetDeckData(in_data);
		this.SetButtons(this.isFriend);
    }

    private void SetVisitedUserData(AppData in_appdata)
    {
        // Each key is optional, and a missing one leaves its label unchanged. Values are cast to
        // string, so each field must arrive as a string.
        if (in_appdata.ContainsKey("user_level"))
        {
            user_rank.text = (string)in_appdata["user_level"];
        }
        if (in_appdata.ContainsKey("user_degree"))
        {
            user_degree.text = (string)in_appdata["user_degree"];
        }
        if (in_appdata.ContainsKey("nickname"))
        {
            user_nickName.text = (string)in_appdata["nickname"];
        }
        if (in_appdata.ContainsKey("comment"))
        {
            user_comment.text = (string)in_appdata["comment"];
        }
    }

    private void SetDeckData(object in_json)
    {
        // in_json is read as a string-keyed dictionary; deck_list, when present, is itself a
        // dictionary of decks.
        Dictionary<string, object> data = in_json as Dictionary<string, object>;
        if (data.ContainsKey("deck_list"))
        {
            SetDeckList(data["deck_list"] as Dictionary<string, object>);
        }
        int i = 0;
        // Slot i takes deckInfo.cardList[i], so deckInfo must already be set by SetDeckList and
        // its list must have at least as many cards as deckCards. Slot 0 is used as the leader
        // below.
        foreach (BromideMakeCardOne card in deckCards)
        {
            Vector3 local = card.gameObject.transform.localPosition;
            card.myCard = deckInfo.cardList[i];
            // Keeps x and y and sets z to -100.
            card.gameObject.transform.localPosition = new Vector3(local.x, local.y, -100);
            card.setActive(card.myCard, i, base.gameObject);
            ++i;
        }

        mainCardName.text = deckCards[0].myCard.name;
        mainCardLevel.text = deckCards[0].myCard.level.ToString();

        // soul entries map in order to red, purple, blue, green and yellow, so soul needs five
        // labels.
        soul[0].text = deckInfo.redSoul.ToString();
        soul[1].text = deckInfo.purpleSoul.ToString();
        soul[2].text = deckInfo.blueSoul.ToString();
        soul[3].text = deckInfo.greenSoul.ToString();
        soul[4].text = deckInfo.yellowSoul.ToString();

        DisplayLeaderAttribute();
    }

    /// <summary>
    /// リーダーカードの属性を表示
    /// </summary>
    private void DisplayLeaderAttribute()
    {
        string spriteName = string.Empty;
        // Attribute values 1 to 5 map to the fire, water, wood, light and dark sprites; any other
        // value gets no named sprite.
        switch (deckCards[0].myCard.attribute)
        {
            case 1:
                spriteName = "fire";
                break;
            case 2:
                spriteName = "water";
                break;
            case 3:
                spriteName = "wood";
                break;
            case 4:
                spriteName = "light";
                break;
            case 5:
                spriteName = "dark";
                break;
            default:
                break;
        }
        leaderAttributeSprite.spriteName = spriteName;
    }

    private void SetButtons(bool in_isFriend)
    {
        if (in_isFriend)
        {
            friendIcon.SetActive(true);
            guestObjects.SetActive(false);
            friendObjects.SetActive(true);
        }
        else
        {
            friendIcon.SetActive(false);
            guestObjects.SetActive(true);
            friendObjects.SetActive(false);
        }
    }

    private void SetDeckList(Dictionary<string, object> i_deck)
    {
        // Only the first entry is read, because the loop breaks after one pass. An empty
        // dictionary leaves deckInfo as it was.
        foreach (KeyValuePair<string, object> pair in i_deck)
        {
            deckInfo = new DeckInfo();
            deckInfo.setDeckData(pair.Value as Dictionary<string, object>);
            break;
        }
    }

    public void onPushCardDetail(BromideMakeCardOne in_card)
    {
    }

    public void OnFriendRequest()
    {
        popOKCancelWindow("フレンドを申請してもよろしいですか？", "はい", "いいえ", RequestFriend);
    }

    public void OnFriendRelease()
    {
        // The request is ignored while the scene controller reports that a modal is appearing.
        if (!ObjectManager.Instance.sceneCon.modalApearing)
            popOKCancelWindow("フレンドを解除してもよろしいですか？", "はい", "いいえ", RequestFriendRelease);
    }

    public void OnSendMail()
    {
        if (!ObjectManager.Instance.sceneCon.modalApearing)
        {
            // Instantiates the mail prefab under this modal and passes it the target id and the
            // nickname currently shown.
            GameObject obj = InstantiateObjects("Prefabs/4_FriendItems/", SendMailModal.PREFAB_NAME, base.gameObject);
            SendMailModal modal = obj.GetComponent<SendMailModal>();
            modal.SetActive(targetUserId, user_nickName.text);
        }
    }

    public void OnClose()
    {
        onModal_Hide();
    }

    public void RequestFriend()
    {
        scene_Controller_FriendDat dat = ObjectManager.Instance.cnctManager.getFriendDat();
        dat.RequestFriend(OnRequestFriendSuccess, targetUserId);
    }

    public void OnRequestFriendSuccess(object in_json)
    {
        // The profile hides before the result is checked, so it closes even when error_status is
        // nonzero. The success window shows only for status 0, and a missing key also counts as 0
        // through the default.
        onModal_Hide();
        int errorStatus = Utility.changeIntItem(in_json as Dictionary<string, object>, "error_status", 0);
        if (errorStatus == 0)
        {
            popOKWindow("フレンド申請しました");
        }
    }

    private void RequestFriendRelease()
    {
        scene_Controller_FriendDat dat = ObjectManager.Instance.cnctManager.getFriendDat();
        dat.RequestFriendRelease(OnRequestFriendDeleteSuccess, targetUserId);
    }

    private void OnRequestFriendDeleteSuccess(object in_json)
    {
        int errorStatus = Utility.changeIntItem(in_json as Dictionary<string, object>, "error_status", 0);
        // A nonzero error_status stops here with no message, no callback and no button change. A
        // missing key defaults to 0 and counts as success.
        if (errorStatus != 0)
        {
            return;
        }
        popOKWindow("フレンドを解除しました。");
        if (callback != null)
        {
            callback();
        }
        // After a release, the profile switches to the guest buttons without reloading.
        SetButtons(false);
    }
}
