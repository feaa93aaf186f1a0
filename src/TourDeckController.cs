/*
 * Shows the player's decks one at a time for a tour, lets the player switch between them with
 * numbered switches or next and back buttons, and reports the chosen deck's activeSoul for the
 * given attribute through a callback. SetActive builds five deck views, padding with empty decks,
 * selects the current main deck, and then creates one switch for each real deck. Every selection
 * goes through DeckButtonChanged, whose SetMainDeck override updates activeDeck, the arrow buttons
 * and the leader-skill labels, then fires the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourDeckController : BromideControllerDeckSlider
{

    int attribute_id;
    private int deckListCnt;
    private Action<int> callback;

    public GameObject switchParent;
    public GameObject deckParent;
    
    private Dictionary<int, BromideMakeDeckOne> deckObjects;
    private BromideMakeDeckOne activeDeck;

    public DisplaySkillLabel mySkill;
    public UILabel mySkillName;
    public UILabel mySkillDetail;

    /// <summary>
    /// Stays false until SetActive finishes, so setDeckButtonState skips the switches that
    /// CreateDeckButton has not made yet.
    /// </summary>
    private bool isInit;

    public GameObject nextButton;
    public GameObject backButton;

    void Awake()
    {
        isInit = false;
    }

    //初期表示時に1回呼び出し
    private void Start()
    {
    }

    //ページ表示
    public void SetActive(int attribute_id, Action<int> callback)
    {
        Debug.Log("==== SET_ACTIVE ====");
        this.activeIndex = 9999;

        // Keeps the main deck index held before this screen opened in the base class's
        // mainIndexBk.
        this.mainIndexBk = DeckData.idx_mainDeck;
        this.attribute_id = attribute_id;
        this.callback = callback;

        deckObjects = new Dictionary<int, BromideMakeDeckOne>();

        // Counted before makeDeckItems pads the list, so switches and arrows only cover real
        // decks.
        deckListCnt = DeckData.deckList.Count;
        makeDeckItems(DeckData.deckList);
        // Selects the main deck while isInit is still false, before the switches exist.
        DeckButtonChanged(DeckData.idx_mainDeck);

        CreateDeckButton();

        isInit = true;
    }


    //各デッキ生成
    protected override void makeDeckItems(List<DeckInfo> i_deckList){
        int idCnt = 0;
        CardInfo card = new CardInfo();

        // Builds five slots. Real decks come first, and the loop tracks their highest id. Each
        // missing slot gets an empty deck with the next id and the last real deck's leader, and
        // that deck is appended to the list passed in, DeckData.deckList here. Example: decks with
        // ids 4, 7, 5 give idCnt 7, then empty decks 8 and 9.
        for (int i = 0; i < 5; i++) {
            Messages.DebugLog("index = " + i);
            DeckInfo deck;
            if (i < deckListCnt)
            {
                //デッキ数が最大数以下ならストレートにデッキデータ取得
                Messages.DebugLog("deckListCnt以下");
                deck = i_deckList[i];
                if (idCnt < deck.id)
                {
                    idCnt = deck.id;
                }
                card = i_deckList[i].getLeader;
            }
            else
            {
                //デッキ数が足りないなら空デッキを用意する
                idCnt++;
                deck = MakeEmptyDeck(idCnt, card);
                i_deckList.Add(deck);
            }

            activeDeck = MakeDeckItemOne(i, deck);
            mySkill.SetSkillLabel(deck.getLeader, true, false);
        }

        // card holds the leader of the last real deck read, or a fresh CardInfo when there are no
        // decks.
        if (card != null && card.isSet)
        {
            mySkillName.text = card.leaderSkill.name;
            mySkillDetail.text = card.leaderSkill.description;
        }
    }

    protected override BromideMakeDeckOne MakeDeckItemOne(int index, DeckInfo deck)
    {
        BromideMakeDeckOne obj = base.MakeDeckItemOne(index, deck);
        // Records each view by slot index so SetMainDeck can look it up; SetActive recreates the
        // dictionary because Add throws on a duplicate key.
        deckObjects.Add(index, obj);
        return obj;
    }

    private void CreateDeckButton() {
        for (int i = 0; i < deckListCnt; i++)
        {
            GameObject obj = InstantiateObjects("Prefabs/1_TourItems/new/", "DeckSwitch", this.switchParent);
            CreateDeckSwitch slider = obj.GetComponent<CreateDeckSwitch>();
            slider.SetActive(i, DeckButtonChanged);
            // activeDeck was set by SetMainDeck during DeckButtonChanged, so only its switch
            // starts enabled.
            if (activeDeck.myIndex == i)
            {
                slider.Enable();
            }
            else
            {
                slider.Disable();
            }
        }
    }

    private void DeckButtonChanged(int index)
    {
        //デッキを描画
        DispMainDeck(index);
        //main編成に変更
        SetMainDeck(index);
        //デッキ左の編成ボタンを変更
        setDeckButtonState(index);
    }

    public void OnPushNext()
    {
        // SetMainDeck hides the next and back buttons at the ends, which keeps the index within
        // the real decks.
        DeckButtonChanged(activeIndex + 1);
    }

    public void OnPushBack()
    {
        DeckButtonChanged(activeIndex - 1);
    }

    private void setDeckButtonState(int index)
    {
        if (isInit)
        {
            //ボタンを変更する
            for (int j = 0; j < deckListCnt; j++)
            {
                // Takes switchParent's children in creation order, one switch for each real deck.
                GameObject child = this.switchParent.transform.GetChild(j).gameObject;
                CreateDeckSwitch slider = child.GetComponent<CreateDeckSwitch>();
                if (slider.getIndex == index)
                {
                    slider.Enable();
                }
                else
                {
                    slider.Disable();
                }
            }
        }
    }

    protected override void SetMainDeck(int deckIndex){
        base.SetMainDeck(deckIndex);

        // Example: with 3 real decks, index 2 hides next and index 0 hides back.
        nextButton.SetActive(deckIndex < deckListCnt - 1);
        backButton.SetActive(deckIndex > 0);

        //スキル発動判定など、デッキ設定変更する時の処理
        if (deckObjects.ContainsKey(deckIndex)) {
            activeDeck = deckObjects[deckIndex];
            setDeckButtonState(activeDeck.myIndex);
        }
        mySkill.SetSkillLabel(activeDeck.myDeck.getLeader, true, false);
        CardInfo leader = activeDeck.myDeck.getLeader;
        if (leader != null && leader.isSet)
        {
            mySkillName.text = leader.leaderSkill.name;
            mySkillDetail.text = leader.leaderSkill.description;
        }
        else
        {
            mySkillName.text = "";
            mySkillDetail.text = "";
        }
        // The caller receives the active deck's activeSoul for this attribute on every change.
        callback(activeDeck.myDeck.activeSoul(this.attribute_id));
    }

    public List<BromideMakeCardOne> GetActiveDeckList()
    {
        // Returns a new empty list when no deck is active; otherwise it returns the active deck's
        // own card list.
        if (this.activeDeck == null)
        {
            Messages.DebugLog("this.activeDeck == null");
            List<BromideMakeCardOne> returnList = new List<BromideMakeCardOne>();
            return returnList;
        }
        else
        {
            Messages.DebugLog("this.activeDeck.getCardList");
            foreach (BromideMakeCardOne card in this.activeDeck.getCardList)
            {
                Messages.DebugLog("Card:" + card.myCard.name + ":" + card.myPicture.mainTexture.width);
            }
            return this.activeDeck.getCardList;
        }
    }
}
