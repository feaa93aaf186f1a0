/*
 * Builds this release event's stage-select page in one of two modes, chosen by
 * eventInfo.bossAppearFlg: normal stages with a boss gauge, or a single boss stage under a
 * downloaded boss banner. SetActive fills the ranking labels and toggles the mode objects.
 * InitFinished adds a gacha banner when the event gacha is open, then either downloads the boss
 * banner or builds the stages. Both image downloads share one setImageData callback, so the
 * imageLoad field records which request is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HalloweenStageSelect : ReleaseEventStageSelect {
    /// <summary>
    /// Marks the pending image request; it is set before each getImageData call so that
    /// setImageData knows where to send the texture.
    /// </summary>
    private enum ImageLoad {
        NONE,
        BOSS_BANNER,
        GACHA_GIFT,
    }

    private static readonly string BASE_BOSS_BANNER_NAME = "bossbanner_";
    private static readonly string GACHA_GIFT_IMAGE_NAME = "gachaGift.png";
    private ImageLoad imageLoad;
    /// <summary>
    /// Blocks a second gift request until OnGachaGiftClose clears the flag.
    /// </summary>
    private bool isGachaGiftModal = false;

    public UILabel labelUserRank;
    public UILabel labelUserScore;
    public UITexture textureBannerBoss;
    public UILabel bossMeterValue;

    public GameObject activeObjectsNormal;     // 通常時の切り替えオブジェクト
    public GameObject activeObjectsBoss;       // ボス戦時の切り替えオブジェクト
    public GameObject parentGachaBanner;

    public UISprite spriteBossMeter;           // ゲージ表示用スプライト
    public Transform modelBossMeterHand;       // ゲージ表示用オブジェクト

    private GameObject eventGachaCtrlObject;
    private Texture2D[] textureGachaGift;
    private GameObject getEventRankingObj;

    override public void SetActive(PageSequencerBase in_pageSequencer) {
        base.SetActive(in_pageSequencer);
        // ランキングのユーザーランクとユーザースコアの初期値をセット
        SetRankingText();

        activeObjectsNormal.SetActive(!eventInfo.bossAppearFlg);
        activeObjectsBoss.SetActive(eventInfo.bossAppearFlg);

        // The gauge is filled only in normal mode, since its objects are hidden in boss mode.
        if (!eventInfo.bossAppearFlg) {
            SetBossMeter();
        }
    }

    protected override void InitFinished() {
        // The banner is made only when the gacha exists and is open. Its button calls
        // OnCandyGachaButton, which indexes eventGachaData without a check and relies on this
        // guard.
        if (eventInfo.eventGachaData.ContainsKey(eventInfo.event_gacha_id)) {
            EventGachaData gacha = eventInfo.eventGachaData[eventInfo.event_gacha_id];
            if (gacha.IsOpenGacha()) {
                GameObject gachaBannerObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventGachaBanner", parentGachaBanner);
                CreateEventGachaBanner gachaBanner = gachaBannerObject.GetComponent<CreateEventGachaBanner>();
                gachaBanner.SetActive(0, eventBannerInfo, OnCandyGachaButton);
            }
        }

        // Boss mode waits for the banner download; the boss stage is built afterwards in
        // setImageData.
        if (eventInfo.bossAppearFlg) {
            GetBossBannerImage();
        } else {
            CreateStageObjects();
        }
    }

    private void GetBossBannerImage() {
        // The file name is the prefix, then the boss id, then .png; boss 12 gives
        // bossbanner_12.png.
        string file_name = BASE_BOSS_BANNER_NAME;
        file_name += eventInfo.appearBossID.ToString();
        file_name += ".png";
        imageLoad = ImageLoad.BOSS_BANNER;
        getImageData(eventInfo.GetFilePath(), file_name, eventBannerInfo.version_id);
    }

    // 画像ダウンロードコールバック.使用先でオーバーライドは必ず必要.
    public override void setImageData(Texture2D img) {
        // A response that arrives while imageLoad is NONE is ignored.
        if (imageLoad == ImageLoad.BOSS_BANNER) {
            textureBannerBoss.gameObject.SetActive(true);
            textureBannerBoss.mainTexture = img;
            CreateBossStageObject();
        } else if (imageLoad == ImageLoad.GACHA_GIFT) {
            // The one-slot array is created on the first gift download and reused; later downloads
            // overwrite slot 0.
            if (textureGachaGift == null) {
                textureGachaGift = new Texture2D[1];
            }
            textureGachaGift[0] = img;
            OpenGachaGift();
        }
    }

    private void CreateBossStageObject() {
        // userEventInfo is cast with as, so a different type gives null here.
        Event03_UserInfo userInfo = eventInfo.event_types[(int)eventType].userEventInfo as Event03_UserInfo;

        GameObject bossButtonObj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "EventQuestBossButton", parentStage);
        CreateEventBossButton bossButton = bossButtonObj.GetComponent<CreateEventBossButton>();
        bossButton.SetActive(this, eventInfo, 0, jacketAtlas, eventType, userInfo.bossStage);
    }

    protected override IEnumerator GridReposition() {
        // After a 0.3 s wait, the boss layout uses a cell height of 130 and the normal layout 160;
        // the panel position and clip range are then reset to the saved panelPos and clipRange.
        yield return new WaitForSeconds(0.3f);
        UIGrid grid = parentStage.GetComponent<UIGrid>();

        if (sequencer.eventInfo.bossAppearFlg) {
            grid.cellHeight = 130.0f;
        } else {
            grid.cellHeight = 160.0f;
        }

        grid.Reposition();
        panel.transform.localPosition = panelPos;
        panel.clipRange = clipRange;
    }

    #region Select Button
    /// <summary>
    /// ランキング表示用テキストフィールドに値を設定
    /// </summary>
    private void SetRankingText() {
        // If either the rank or the score is 0 or less, both labels show dashes.
        if (eventTypeInfo.user_rank <= 0 || eventTypeInfo.user_score <= 0) {
            labelUserRank.text = "-----";
            labelUserScore.text = "-----";
        } else {
            labelUserRank.text = eventTypeInfo.user_rank.ToString();
            labelUserScore.text = eventTypeInfo.user_score.ToString();
        }
    }

	/// <summary>
	/// BossMeter（%部分）テキスト定義変更
	/// </summary>
    private void SetBossMeter() {
        Event03_UserInfo userInfo = eventInfo.event_types[(int)eventType].userEventInfo as Event03_UserInfo;
        // boss_gauge is a percentage from 0 to 100, while fillAmount takes a value from 0 to 1,
        // hence the division by 100.
        float percentage = userInfo.boss_gauge;
        bossMeterValue.text = string.Format("{0:f2}", percentage) + "%";

        spriteBossMeter.fillAmount = percentage / 100;
        
        // The hand moves linearly between local X -135 and 175, a span of 310: 0% puts it at -135,
        // 50% at 20 and 100% at 175.
        float leftPos = -135;
        float rightPos = 175;
        float distance = 0;
        float handPos = 0;
        distance = rightPos - leftPos;

        handPos = distance / 100 * percentage + leftPos;

        Vector3 pos = modelBossMeterHand.localPosition;
        pos.x = handPos;
        modelBossMeterHand.localPosition = pos;
    }

    /// <summary>
    /// ランキング報酬表示ボタン押下時
    /// </summary>
    private void OnRankingRewardButton() {
        GameObject modalObj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardPanelModal", this.gameObject);
        ReleaseEventRewardModalController rewardModal = modalObj.GetComponent<ReleaseEventRewardModalController>();
        rewardModal.SetActive(2, sequencer.eventInfo, sequencer.eventBannerInfo.version_id);
    }

    private void OnBossAppearRankingButton() {
        // The helper object is kept in a field so that the success callback can destroy it.
        getEventRankingObj = new GameObject();
        GetEventRanking getEventRanking = getEventRankingObj.AddComponent<GetEventRanking>();
        getEventRanking.GetEventTotalRanking(eventInfo.event_id, (int)eventType, OnGetBossAppearRankingSuccess);
    }

    /// <summary>
    /// イベントランキングリスト取得完了コールバック
    /// </summary>
    /// <param name="userRank">ユーザランキング</param>
    /// <param name="point">行動力報酬</param>
    /// <param name="allRanking">全員のリスト</param>
    /// <param name="friendRanking">友達のみのリスト</param>
    private void OnGetBossAppearRankingSuccess(int userRank, int point, List<RankingInfo> allRanking, List<RankingInfo> friendRanking) {
        Utility.DestroyObj(getEventRankingObj);

        // Only the rank is updated from this response; the score label keeps its earlier value.
        eventTypeInfo.user_rank = userRank;
        SetRankingText();

        GameObject rankingModalObj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", this.gameObject);
        ReleaseEventRankingController rankingModal = rankingModalObj.GetComponent<ReleaseEventRankingController>();
        rankingModal.SetActive(eventInfo, eventType, eventBannerInfo, allRanking, friendRanking, eventReceiver.OnMoveFriendScene);
    }

    /// <summary>
    /// キャンディガチャボタン押下時
    /// </summary>
    private void OnCandyGachaButton() {
        // Indexed without a check; InitFinished wires this handler only after confirming that the
        // key exists.
        EventGachaData gacha = eventInfo.eventGachaData[eventInfo.event_gacha_id];

        // 所持数は商品ID基準で持つ
        int haveAmount = 0;
        int itemId = gacha.gacha_item_id;
        // A missing entry leaves the owned amount at 0.
        if (eventInfo.userItemInfoList.ContainsKey(itemId)) {
            haveAmount = eventInfo.userItemInfoList[itemId].total_item_count;
        }

        // The panel is created once and reused on later taps, with only SetActive called again.
        if (eventGachaCtrlObject == null) {
            eventGachaCtrlObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event03/", "EventGachaPanel", ObjectManager.Instance.ReleaseEventRoot);
        }
        HalloweenGachaController gachaCtrl = eventGachaCtrlObject.GetComponent<HalloweenGachaController>();
        gachaCtrl.SetActive(2, haveAmount, eventInfo, eventBannerInfo, gacha, GoPresentScene);
    }

    private void OnOpenGachaGiftButton() {
        if (!isGachaGiftModal) {
            isGachaGiftModal = true;
            // imageLoad is set before the request so that setImageData sends the texture to
            // OpenGachaGift.
            imageLoad = ImageLoad.GACHA_GIFT;
            getImageData(eventInfo.GetFilePath(), GACHA_GIFT_IMAGE_NAME, eventBannerInfo.version_id);
        }
    }

    private void OpenGachaGift() {
        // Shows the downloaded gift image in the tutorial modal, whose close callback clears
        // isGachaGiftModal.
        GameObject tutorialObj = InstantiateObjects("Prefabs/TutrialItems/", "TutorialModal_Event", ObjectManager.Instance.MainAnchor);
        ReleaseEventTutorialController tutorialCtrl = tutorialObj.GetComponent<ReleaseEventTutorialController>();
        tutorialCtrl.setActive(OnGachaGiftClose, textureGachaGift);
    }

    private void OnGachaGiftClose() {
        this.isGachaGiftModal = false;
    }

    /// <summary>
    /// Passed to the gacha panel as its present-scene callback.
    /// </summary>
    private void GoPresentScene() {
        ObjectManager.Instance.sceneCon.onPushPanelPresent();
    }
    #endregion
}
