/*
 * Stages a multi-card gacha reveal. Init downloads each card's large image and turns every texture
 * into a sprite keyed by card_id. Once the expected number of downloads has returned, CreateCard
 * picks a background for each card, spawns one animation unit per card and reports readiness.
 * Units report back through StartAnimationUnit and FinishAnimationUnit, whose counters raise
 * callbackAllOpen when every unit has begun opening and callbackAllFinish when every unit has
 * finished.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class SuperGachaCardAnimationManager : common_Controller
{
    //*===============*//
    [Header("Main演出用")]
    [SerializeField] SpriteRenderer[] arrCardSprite;

    [Header("Wait演出用")]
    [SerializeField] Transform[] arrTrCardParent;

    [Header("Main,Wait両演出で共通")]
    [SerializeField] Sprite sprCardBgNormal;

    [SerializeField] Sprite sprCardBgSSR;

    [SerializeField] Sprite sprCardBgUR;

    [SerializeField] Sprite sprCardBgLR;
    //*===============*//

    int getCardCount;

    /// <summary>
    /// Download count that triggers CreateCard: the card count capped at CARD_COUNT_MAX.
    /// </summary>
    int getCardCountMax = 10;

    List<GetCardInfo> getCardList;

    Action callbackInitialized;

    Action callbackAllOpen;

    Action callbackAllFinish;
    
    List<SuperGachaCardAnimationUnit> cardUnitList = new List<SuperGachaCardAnimationUnit>();

    /// <summary>
    /// A card_id that appears twice keeps its first sprite.
    /// </summary>
    Dictionary<int, Sprite> cardSpriteDict = new Dictionary<int, Sprite>();

    /// <summary>
    /// True only when every unit has finished and at least one exists, so an empty list never
    /// counts as all open.
    /// </summary>
    public bool isAllOpen { get { return cardUnitList.Count.Equals(openedCardCount) && (0 < openedCardCount); } }

    int startOpenCardCount; //StartAnimation要求

    int openedCardCount;

    /// <summary>
    /// Thresholds for a 1 to 99 roll in GetSprite; the rarer background wins when the roll is at or
    /// below them.
    /// </summary>
    const int PERCENT_SSR_BG = 85;

    const int PERCENT_UR_BG = 90;

    const int PERCENT_LR_BG = 90;

    const int CARD_COUNT_MAX = 10;

    public void Init(List<GetCardInfo> getCardList, Action callbackInitialized, Action callbackAllOpen = null, Action callbackAllFinish = null)
    {
        this.getCardList = getCardList;
        this.callbackInitialized = callbackInitialized;
        this.callbackAllOpen = callbackAllOpen;
        this.callbackAllFinish = callbackAllFinish;

        getCardCountMax = CARD_COUNT_MAX; //最大10枚演出

        // For example, with three cards the trigger drops from 10 to 3, so CreateCard runs on the
        // third returned download. With an empty list no download starts and CreateCard never
        // runs.
        if (getCardCountMax > this.getCardList.Count)
        {
            getCardCountMax = this.getCardList.Count;
        }

        for (int i = 0; i < this.getCardList.Count; i++)//演出枚数分画像リクエスト
        {
            var card = this.getCardList[i].myCard;

            var obj = new GameObject("ImageDownloadComponentObj");

            var comSetImg = obj.AddComponent<ImageDownloadComponent>();

            comSetImg.SetActive("Images/Card/", card.getImageL_name() + ".png", card.version, (tex) =>
            {
                // Each download still counts toward the trigger even when its card_id already has
                // a sprite.
                if (!cardSpriteDict.ContainsKey(card.card_id))
                {
                    var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f,0.5f));

                    cardSpriteDict.Add(card.card_id, sprite);
                }
                
                getCardCount++;

                if (getCardCount.Equals(getCardCountMax))
                {
                    getCardCount = 0;

                    CreateCard();
                }
            });
        }
    }

    void CreateCard()
    {
        var i = 0;

        //Main演出用
        for (i = 0; i < getCardList.Count; i++)
        {
            var getCard = getCardList[i];

            var sprBg = GetSprite(getCard.myCard.rare);

            arrCardSprite[i].sprite = sprBg;

            var obj = InstantiateObjects("Prefabs/3_GachaItems/Renewal/SuperGacha/", SuperGachaCardAnimationUnit.PREFAB_SUPER_GACHA_CARD_ANIMATION_UNIT, arrTrCardParent[i].gameObject);

            var unit = obj.GetComponent<SuperGachaCardAnimationUnit>();

            unit.Init(i,getCard, sprBg, cardSpriteDict[getCard.myCard.card_id], StartAnimationUnit, FinishAnimationUnit);
            
            cardUnitList.Add(unit);
        }

        // Continues from the card count to switch off the light of unused slots; with 3 cards,
        // that is slots 3 to 9.
        for (; i < CARD_COUNT_MAX; i++)
        {
            arrCardSprite[i].transform.parent.Find("light_card_bg").gameObject.SetActive(false);
        }

        if (callbackInitialized != null)
        {
            callbackInitialized();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so each roll is 1 to 99. Rarity 4 gets the
    /// SSR background on rolls up to 85 and the normal one otherwise. Rarities 5 and 9 get UR on
    /// rolls up to 90, else SSR, and rarity 7 gets LR up to 90, else UR. Every other rarity gets
    /// the normal background.
    /// </summary>
    Sprite GetSprite(int rare)
    {
        var isSSR = rare.Equals(4);

        var isUR = rare.Equals(5);

        var isLR = rare.Equals(7);

        var isMUR = rare.Equals(9);

        if (!isSSR && !isUR && !isLR && !isMUR)
        {
            return sprCardBgNormal;
        }

        if (isSSR)
        {
            var rand = UnityEngine.Random.Range(1, 100);

            bool ret = rand <= PERCENT_SSR_BG;

            return ret ? sprCardBgSSR : sprCardBgNormal;
        }

        if (isUR)
        {
            var rand = UnityEngine.Random.Range(1, 100);

            bool ret = rand <= PERCENT_UR_BG;

            return ret ? sprCardBgUR : sprCardBgSSR;
        }

        if (isMUR)
        {
            var rand = UnityEngine.Random.Range(1, 100);

            bool ret = rand <= PERCENT_UR_BG;

            return ret ? sprCardBgUR : sprCardBgSSR;
        }

        //LR
        {
            var rand = UnityEngine.Random.Range(1, 100);

            bool ret = rand <= PERCENT_LR_BG;

            return ret ? sprCardBgLR : sprCardBgUR;
        }
    }

    /// <summary>
    /// 並び変わったカード演出用
    /// </summary>
    public void StartWaitAnimation()
    {
        for (var i = 0; i < cardUnitList.Count; i++)
        {
            var cardUnit = cardUnitList[i];

            cardUnit.WaitAnimation();
        }
    }

    /// <summary>
    /// A unit calls this as it starts opening; callbackAllOpen fires once the start count reaches
    /// the unit count.
    /// </summary>
    void StartAnimationUnit(int index, SuperGachaCardAnimationUnit unit)
    {
        cardUnitList[index] = unit;

        startOpenCardCount++;

        if (cardUnitList.Count.Equals(startOpenCardCount))
        {
            if (callbackAllOpen != null)
            {
                callbackAllOpen();
            }
        }
    }

    /// <summary>
    /// A unit's FinishAnimation calls this; callbackAllFinish fires once every unit has finished.
    /// </summary>
    void FinishAnimationUnit(int index, SuperGachaCardAnimationUnit unit)
    {
        cardUnitList[index] = unit;

        openedCardCount++;

        if (cardUnitList.Count.Equals(openedCardCount))
        {
            if (callbackAllFinish != null)
            {
                callbackAllFinish();
            }
        }
    }

    /// <summary>
    /// True if any unit that is neither playing nor finished has rarity 5 or 7.
    /// </summary>
    public bool IsExistUR()
    {
        for (var i = 0; i < cardUnitList.Count; i++)
        {
            var unit = cardUnitList[i];

            if (unit.isAnimEnd == false && unit.isPlaying == false)
            {
                if (unit.IsUR() || unit.IsLR())
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void AllOpen()
    {
        for (var i = 0; i < cardUnitList.Count; i++)
        {
            // Skips opened units; OpenAnimation itself also ignores units that are not in their
            // wait step.
            if (cardUnitList[i].isAnimEnd == false && cardUnitList[i].isPlaying == false)
            {
                cardUnitList[i].OpenAnimation();
            }
        }
    }
}
