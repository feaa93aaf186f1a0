/*
 * Shows the results of one event gacha draw: each dropped card or item is spawned under a grid on
 * one horizontal line scaled to fit, given its texture, then tweened in with a short stagger.
 * Update runs a state machine that goes from texture loading through the animation to a detail
 * modal for each newly obtained card, one at a time, and then waits for the OK tap before leaving.
 * Progress is tracked by counters and flags that the spawned objects' callbacks raise, so Update
 * moves on only after every spawned object has reported. The caller's SetActive decides which
 * button set is visible and which callbacks the exit paths fire.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// ==========================================
/// ハロウィンガチャ結果画面管理
/// ==========================================
public class HalloweenGachaResult : common_Controller {
    // クラス内で使う管理用のタイプ
    protected enum STATE {
        MAKE,
        SET_CARD_TEXTURE,
        CARD_ANIMATION,
        DISP_NEW_CARDS,
        END_ALL_NEW,
        END, // 確認停止後の終了
    }
    /// <summary>
    /// These are the values the caller passes as sceneIndex; SetActiveButtonObjects uses them to
    /// choose the button layout, and OnPushBackButton uses them to choose where to go.
    /// </summary>
    private const int CALL_EVENT_TOP = 1;
	private const int CALL_POINT_CHALLENGE = 2;
	private const int CALL_EVENT_CLOSE_TOP = 3;
    /// <summary>
    /// The callbacks are stored by SetActive and run only through the exit wrappers, each of which
    /// first checks IsTapEnable and then skips a null callback.
    /// </summary>
    private Action callbackGoPointChallenge;
    private Action callbackGoPresentScene;
    private Action callbackOneMoreGacha;
    public GameObject closeTopPresentButtonObject;
    public GameObject pointChallengeButtonObject;
    public GameObject[] oneMoreGachaButtonObject;
    private int sceneIndex;
    private EventInfo myEventInfo;
    public GameObject threeButtons;
    public GameObject closeTopButtons;

    // 表示に関する変数
    protected STATE state;
    /// <summary>
    /// Holds card drops only, in drop-list order, so the n-th card in the drop list is getCards[n];
    /// CreateCardOne relies on this when it indexes by cardIndex.
    /// </summary>
    protected List<GetCardInfo> getCards = new List<GetCardInfo>();
    // 新規からそうではないカードに変わった時に困らないように
    // 変わるのは戻る（次のシーンに戻る）ボタンタップ時のみなので
    // スタックを用いて後ろから取得する
    protected Stack<GetCardInfo> newCards;
    /// <summary>
    /// True while no detail modal is open and the next new card may be shown; it starts true only
    /// when there are new cards, CallBromideDetail clears it and CloseModal sets it again.
    /// </summary>
    protected bool getCloseDetail;
    /// <summary>
    /// Set by onPushOK and read only in END_ALL_NEW, so a tap that comes earlier is remembered and
    /// acted on once that state is reached.
    /// </summary>
    protected bool pushedOK;

    // カード表示用
    public Transform gridObj;
    /// <summary>
    /// Card and tween callbacks count these up, and the counts are compared with getCards.Count and
    /// itemObjects.Length to raise the two end flags.
    /// </summary>
    private int setCardCallBackCnt;
    private int scaleCallBackCnt;
    private int positionCallBackCnt;
    private bool cardSetEndFlag;
    private bool cardAnimEndFlag;
    /// <summary>
    /// Has one slot per drop, card or item, indexed by position in the drop list; this is the set
    /// of objects that is tweened.
    /// </summary>
    private GameObject[] itemObjects;

    // ＝＝＝ 以下メソッド ＝＝＝

    private void Update() {
        checkEnd ();

        switch(state){

        case STATE.MAKE:
            break;

        // Tweens start only after every card has reported its texture, or at once when there are
        // no cards.
        case STATE.SET_CARD_TEXTURE:
            if(cardSetEndFlag){
                state = STATE.CARD_ANIMATION;
                StartTweenAnimation();
            }
            break;

        case STATE.CARD_ANIMATION:
            // When any card is new, the screen goes through the automatic detail sequence;
            // otherwise it goes straight to waiting for the OK tap.
            if(cardAnimEndFlag){
                
                if(getCloseDetail){
                    state = STATE.DISP_NEW_CARDS;
                }else{
                    state = STATE.END_ALL_NEW;
                }
            }
            break;

        case STATE.DISP_NEW_CARDS:
            // 新しくゲットしたカードの詳細表示へ
            // pushした時のカードは後ろにどんどんくっついていくのでスタックにpushして後ろから取得
            if(getCloseDetail) {
                if (newCards.Count > 0) {
                    GetCardInfo getCardInfo = newCards.Pop();
                    StartCoroutine(CallBromideDetail(getCardInfo.myCard, getCardInfo.newFlg));
                } else {
                    state = STATE.END_ALL_NEW;
                }
            }
            break;

        // OnPushBackButton is called while the state is still END_ALL_NEW, so its IsTapEnable
        // check passes; the state then becomes END so it is not called again.
        case STATE.END_ALL_NEW:
            if (pushedOK) {
                OnPushBackButton();
                state = STATE.END;
            }
            break;

        default:
            break;
        }
    }

    // シーンから呼ばれる初期化処理
    public void SetActive(int sceneIndex, List<EventGachaDropItemInfo> dropItemList, EventInfo myEventInfo, Action callbackGoPointChallenge, Action callbackGoPresentScene, Action callbackOneMoreGacha) {
        // sceneIndex and myEventInfo are stored before SetActiveButtonObjects because that method
        // reads both.
        this.sceneIndex = sceneIndex;
        this.myEventInfo = myEventInfo;
        this.callbackGoPointChallenge = callbackGoPointChallenge;
        this.callbackGoPresentScene = callbackGoPresentScene;
        this.callbackOneMoreGacha = callbackOneMoreGacha;

		callBackButton (header_title, "OnPushBackButton", true, true);
        SetActiveButtonObjects();
        SetActive(dropItemList);
    }

    // 初期化
    private void SetActive(List<EventGachaDropItemInfo> dropItemList) {
        // Resets the flags that Update reads before the list is built.
        state = STATE.MAKE;
        getCloseDetail = false;
        pushedOK = false;

        // getCards must be filled before MakeItemList, because CreateCardOne indexes it by card
        // position.
        foreach (var dropItem in dropItemList) {
            if (dropItem.drop_type == EventGachaDropItemInfo.DROP_TYPE_CARD) {
                getCards.Add(dropItem.myGetCardInfo);
            }
        }

        // Sized to all drops so that each spawned object can be stored at its drop index.
        itemObjects = new GameObject[dropItemList.Count];
        MakeItemList(dropItemList);
        newCards = checkNewCards(getCards);

        // The automatic detail sequence runs only when at least one card is new; otherwise
        // CARD_ANIMATION moves straight to END_ALL_NEW.
        if(0 < newCards.Count){
            getCloseDetail = true;
        }
    }

    // 新規取得カードの抽出
    private Stack<GetCardInfo> checkNewCards(List<GetCardInfo> i_cards) {
        Stack<GetCardInfo> cards = new Stack<GetCardInfo>();

        foreach(GetCardInfo card in i_cards) {
            if (card.newFlg) {
                cards.Push(card);
            }
        }

        return cards;
    }
    
    /// <summary>
    /// Removes earlier children of the grid, then spawns one object per drop. The UIGrid supplies
    /// only the cell height and maxPerLine; X comes from CalcPosition over the whole drop count,
    /// and Y is the row number times the negated cell height. maxPerLine must be non-zero because
    /// both % and / divide by it.
    /// </summary>
    private void MakeItemList(List<EventGachaDropItemInfo> i_items) {
        DestroyAllChildren(gridObj);
        state = STATE.SET_CARD_TEXTURE;
        float offsetX = gridObj.GetComponent<UIGrid>().cellWidth;
        float offsetY = -gridObj.GetComponent<UIGrid>().cellHeight;
        int maxCountPerLine = gridObj.GetComponent<UIGrid>().maxPerLine;
        
        int countPerLine = 0;   // 左から数えて何番目のカードか
        int cardIndex = 0;      // 何枚目のカードか(すべてのアイテム数ではない)

        for (int itemIndex = 0; itemIndex < i_items.Count; itemIndex++) {
            if (itemIndex % maxCountPerLine == 0) {
                countPerLine = 0;
            }

            float posX = CalcPosition(itemIndex, i_items.Count, 100f, 370);
            // For example, with maxPerLine 5 and cell height 160, item 7 is in row 7 / 5 = 1, so
            // posY = -160.
            float posY = offsetY * (itemIndex / maxCountPerLine);
            countPerLine++;

            if (i_items[itemIndex].drop_type == EventGachaDropItemInfo.DROP_TYPE_CARD) {
                CreateCardOne(itemIndex, cardIndex, posX, posY);
                cardIndex++;

            } else {
                CreateItemOne(itemIndex, posX, posY, i_items[itemIndex]);
            }
        }

        // With no card drops, no texture callback will come, so the flag is raised here to let
        // Update start the tweens.
        if (cardIndex == 0) {
            cardSetEndFlag = true;
        }
    }

    // カードが何枚あっても基本強制的に枠内に整理しての表示にする
    private float CalcPosition(int idx, int count, float partsSize, float screenSize) {
        float padding = (screenSize - partsSize * count) / (count + 1);
        int remainder = (count + 1) % 2;   // 偶数の時 = 1、奇数の時 = 0
        int posIndex = idx - count / 2;
        if (0 <= posIndex) {
            posIndex = posIndex + remainder;
        }

        float moveWidth = partsSize + padding;
        float pos = 0;
        if (remainder == 0) {
            pos = moveWidth * posIndex;
        } else {
            pos = moveWidth * posIndex - System.Math.Sign(posIndex) * (moveWidth / 2);
        }
        
        return pos;
    }
    /// <summary>
    /// Records the spawned card both in getCards[cardIndex].myObject and at its drop index in
    /// itemObjects; FinishSetCardTexture is its texture callback for the SET_CARD_TEXTURE wait.
    /// </summary>
    private void CreateCardOne(int itemIndex, int cardIndex, float pos_x, float pos_y){
        GameObject cardObject = InstantiateObjects("Prefabs/3_GachaItems/", "ListGachaCard",gridObj.gameObject);
        getCards[cardIndex].myObject = cardObject;
        itemObjects[itemIndex] = cardObject;
        
        CreateGachaCardOne script = cardObject.GetComponent<CreateGachaCardOne>();
        script.finalScale = new Vector3 (0.55f,0.55f);
        script.SetActive(itemIndex, pos_x, pos_y, getCards[cardIndex].myCard, getCards[cardIndex].newFlg, FinishSetCardTexture);
    }

    /// <summary>
    /// Non-card drops hide the icon's card part and show a sprite chosen by drop type and master
    /// id. No texture callback is passed here, so items do not count toward cardSetEndFlag.
    /// </summary>
    private void CreateItemOne(int itemIndex, float pos_x, float pos_y, EventGachaDropItemInfo dropItem) {
        GameObject itemObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event03/", "EventGachaItem", gridObj.gameObject);
        itemObjects[itemIndex] = itemObject;

        ItemIcon itemIcon = itemObject.GetComponent<ItemIcon>();
        itemIcon.itemCard.gameObject.SetActive(false);
        itemIcon.itemSprite.spriteName = GetSpriteName(dropItem.drop_type, dropItem.drop_mst_id);

        itemIcon.itemSprite.MakePixelPerfect();

        CreateGachaCardOne script = itemObject.GetComponent<CreateGachaCardOne>();
        script.SetActive(itemIndex, pos_x, pos_y, dropItem.drop_num);
    }

    /// <summary>
    /// Type 1 is looked up by item id, and all other types by type alone; any type or id not listed
    /// returns an empty sprite name.
    /// </summary>
    private string GetSpriteName(int item_type, int item_id) {
        if (item_type == 1) {
            switch (item_id) {
                case 1001:
                    return "item_1001";
                case 1002:
                    return "item_1002";
                case 1003:
                    return "item_1003";
                default:
                    return string.Empty;
            }

        } else {
            switch (item_type) {
                case 13:  // 友情ポイント
                    return "friend";

                case (int)Consts.EVENT_GACHA_DROP_RESOURCE_TYPE.AP:     // 4
                    return "dollar";

                case (int)Consts.EVENT_GACHA_DROP_RESOURCE_TYPE.BC:     // 5
                    return "mero";


                default:
                    return string.Empty;
            }
        }
    }
    
    /// <summary>
    /// Starts one delayed coroutine for every spawned object, cards and items alike, so each of
    /// them reports into FinishTween.
    /// </summary>
    private void StartTweenAnimation() {
        // わずかにリアルタイムにしていく
        for (int cardIdx = 0; cardIdx < itemObjects.Length; cardIdx++) {
            StartCoroutine(StartTweenAnimationOne(itemObjects[cardIdx], cardIdx));
        }
    }

    private IEnumerator StartTweenAnimationOne(GameObject card, int index) {
        // Staggers the start by 0.05 s per position: the first object starts at 0.05 s and the
        // fifth at 0.25 s.
        yield return new WaitForSeconds(0.05f*(index+1));
        card.GetComponent<CreateGachaCardOne>().StartTweenAnimation(onPushCard, FinishTween);
    }

    private void FinishSetCardTexture() {
        setCardCallBackCnt ++;
        // Counts up to the number of card drops only, since items pass no callback for this.
        if (getCards.Count == setCardCallBackCnt) {
            cardSetEndFlag = true;
        }
    }
    
    /// <summary>
    /// Each object reports twice, once for scale and once for position. The end flag rises only
    /// when both counts reach the object count, in whatever order the reports arrive.
    /// </summary>
    private void FinishTween(bool isTweenScale) {
        if (isTweenScale) {
            scaleCallBackCnt ++;
        } else {
            positionCallBackCnt ++;
        }
        
        if (scaleCallBackCnt == itemObjects.Length && positionCallBackCnt == itemObjects.Length) {
            cardAnimEndFlag = true;
        }
    }

    /// <summary>
    /// カードをタップした時の動作
    /// </summary>
    public void onPushCard(CardInfo i_card, bool newFlg) {
        // A manual tap opens the detail only after the automatic new-card sequence has finished.
        if(state == STATE.END_ALL_NEW){
            StartCoroutine(CallBromideDetail(i_card, newFlg));
        }
    }

    // 詳細用メソッド
    private IEnumerator CallBromideDetail(CardInfo i_Card, bool newFlg) {
        // Cleared before the first yield, which runs inside StartCoroutine itself, so the
        // DISP_NEW_CARDS branch stops popping while this modal is pending.
        getCloseDetail = false;

        yield return new WaitForSeconds(0.25f);

        GameObject cardModal = InstantiateObjects("Prefabs/3_GachaItems/","32_1_GachaResultModal", this.gameObject);
        GachaResultModal resultModal = cardModal.GetComponent<GachaResultModal>();
        // CloseModal is handed to the modal so that closing it reopens the gate for the next new
        // card.
        resultModal.SetActive(i_Card,newFlg,CloseModal);
    }

    /// <summary>
    /// カード詳細モーダルを閉じた時に呼ばれる
    /// </summary>
    public void CloseModal() {
        // In END_ALL_NEW this flag is no longer read, so closing a detail opened by a manual tap
        // has no further effect.
        getCloseDetail = true;
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void onPushOK() {
        pushedOK = true;
    }

    private void SetActiveButtonObjects() {
        // sceneIndex 1 and 2 show the three-button row, 3 shows the closed-top row, and any other
        // value leaves both objects as they were.
        switch (sceneIndex) {
        case CALL_EVENT_TOP:
        case CALL_POINT_CHALLENGE:
            threeButtons.SetActive(true);
            closeTopButtons.SetActive(false);
            break;
        case CALL_EVENT_CLOSE_TOP:
            threeButtons.SetActive(false);
            closeTopButtons.SetActive(true);
            break;
        default:
            break;
        }

        // ガチャ開催中インターバル中はOneMoreガチャボタンを表示
        bool isOpenGacha = myEventInfo.eventGachaData[myEventInfo.event_gacha_id].IsOpenGacha();
        foreach (GameObject oneMoreGachaButton in oneMoreGachaButtonObject) {
            oneMoreGachaButton.SetActive(isOpenGacha);
        }

        // ボタンの位置変更
        if (myEventInfo.IsEventClose() && !isOpenGacha) {
            closeTopPresentButtonObject.transform.position = new Vector3(0, closeTopPresentButtonObject.transform.position.y);
        }
    }

    // アニメーション中などタップ不可時間がある時に使用
    private bool IsTapEnable() {
        // Taps count only in END_ALL_NEW and END, so every exit path is ignored during texture
        // loading, the animation and the automatic detail sequence.
        if (state != STATE.END_ALL_NEW && state != STATE.END) {
            return false;
        }
        return true;
    }

    // 戻る（次のシーンに移行する）ボタン
    private void OnPushBackButton() {
        if (!IsTapEnable()) {
            return;
        }

        // The point-challenge scene returns through its callback. Any other scene index rebuilds
        // the release-event page with this object as the active one, and nothing happens if the
        // release-event root is missing.
        switch (sceneIndex) {
        case CALL_POINT_CHALLENGE:
            GoPointChallenge();
            break;
        default:
            if (ObjectManager.Instance.ReleaseEventRoot != null) {
                ReleaseEventController releaseEventCtrl =
                    ObjectManager.Instance.ReleaseEventRoot.GetComponent<ReleaseEventController>();
                releaseEventCtrl.activeObject = this.gameObject;
                releaseEventCtrl.CreatePage(true);
            }
            break;
        }
    }
    
    private void GoPresentScene() {
        if (!IsTapEnable()) {
            return;
        }

        if (callbackGoPresentScene != null) {
            callbackGoPresentScene();
        }
    }

    private void GoPointChallenge() {
        if (!IsTapEnable()) {
            return;
        }

        if (callbackGoPointChallenge != null) {
            callbackGoPointChallenge();
        }
    }

    private void GoGacha() {
        if (!IsTapEnable()) {
            return;
        }

        if (callbackOneMoreGacha != null) {
            callbackOneMoreGacha();
        }
    }
}
