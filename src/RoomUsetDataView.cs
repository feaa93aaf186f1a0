/*
 * Shows the room owner's name, rank, like count, friend icon and leader card, and handles the like
 * button. A like starts the button animation and the like request together. The animation end
 * event and the request callback each set their own flag and call ShowVisitResultModal, which
 * opens the reward modal only when both flags are set, whichever finishes last. Prepare must run
 * first, because the handlers read the stored context.
 */
using UnityEngine;

public class RoomUsetDataView : PrefabBehaviour
{
    [SerializeField]
    private UILabel txtUserName;
    [SerializeField]
    private UILabel txtRank;
    [SerializeField]
    private UILabel txtLikeCount;
    [SerializeField]
    private GameObject objectLeader;
    [SerializeField]
    private GameObject iconFriend;
    private CardInfo leaderCard;
    [SerializeField]
    private BromideMakeCardOne bromide;

    /// <summary>お気に入りボタンエフェクト</summary>
    [SerializeField]
    protected Animator btn69Animator;

    [SerializeField]
    private GameObject btnObjLike;

    private RoomContext context;
    private bool is_friend;
    /// <summary>
    /// endAnm and endConect gate the result modal; isPush blocks repeated likes and is never
    /// cleared in this class.
    /// </summary>
    private bool endAnm;
    private bool endConect;
    private bool isPush;
    private RoomActLikeReward actLikeReward;

    public void Prepare(RoomContext in_context)
    {
        context = in_context;
        UserRoomInfoData data = RoomDataCache.user.GetUserData(context.ownerUserId);
        // The like button is hidden once the user has liked; otherwise it is shown only to
        // visitors, not to the owner.
        if (data == null || data.isLike)
        {
            btnObjLike.SetActive(false);
        }
        else
        {
            btnObjLike.SetActive(!context.isOwner);
        }

        txtUserName.text = data.nickname;
        txtRank.text = data.user_level.ToString();
        txtLikeCount.text = data.like_count.ToString();
        is_friend = data.is_friend;
        if (data.is_friend)
        {
            iconFriend.SetActive(true);
        }
        else
        {
            iconFriend.SetActive(false);
        }
        base.gameObject.SetActive(true);
        bromide.setActive(data.leader_cardInfo, 0, base.gameObject);

    }

    public void OnLikeButton()
    {
        if (!isPush)
        {
            // Both flags are reset before the request, so the result modal waits for this
            // animation and this reply.
            isPush = true;
            endConect = false;
            btn69Animator.SetBool("show", true);
            endAnm = false;
            context.roomConnect.ActLike(context.ownerUserId, ActLikeSuccessedCallBack);
        }
    }

    public void OnUserDataButton()
    {
        // Ignored while the downloader is running. ReleaseFriendData is passed so that a release
        // made in the profile also clears the friend icon here.
        if (!ObjectManager.Instance.downloader.isRuntime)
        {
            RoomUserProfileModal modal = Load<RoomUserProfileModal>("Prefabs/Room/Modal/Visit/RoomUserProfileModal", context.modalParent);
            modal.SetActive(context, context.ownerUserId, is_friend, ReleaseFriendData);
        }
    }

    private void ReleaseFriendData()
    {
        is_friend = false;
        iconFriend.SetActive(false);
    }

    public void ActLike()
    {
    }

    private void ActLikeSuccessedCallBack(AppData appdata, int status)
    {
        // The cached owner info is updated through ActLike before the reward is read; reward_info
        // is optional.
        RoomDataCache.user.info[context.ownerUserId].ActLike();
        endConect = true;
        if (appdata.ContainsKey("reward_info"))
        {
            actLikeReward = new RoomActLikeReward(appdata["reward_info"]);
        }

        ShowVisitResultModal();
    }

    /// <summary>
    /// エフェクトの終了イベントで呼ぶメソッド
    /// </summary>
    public void AnimationEnd()
    {
        endAnm = true;
        if(btn69Animator != null)
            btn69Animator.SetBool("show", false);

        // The like button is hidden once its effect has finished.
        btnObjLike.SetActive(false);

        ShowVisitResultModal();
    }

    private void ShowVisitResultModal()
    {
        if (!endAnm || !endConect)
        {
            Messages.DebugLog("まだ表示条件が達成されていない");
            return;
        }

        // いいね報酬モーダルを生成
        if (context != null)
        {
            // The reward modal receives the reward, its item_count, the friend point reward type
            // and 0.
            RoomVisitResultModal modal = Load<RoomVisitResultModal>("Prefabs/Room/Modal/Visit/RoomVisitResultModal", context.modalParent);
            modal.SetActive(actLikeReward, actLikeReward.item_count, RoomVisitResultModal.REWARD_TYPE.FRIENDPOINT, 0);
        }
    }
}
