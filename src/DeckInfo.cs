/*
 * Holds one five-slot deck and derives the soul totals, stage bonus and skill pop-ups from its
 * cards. setDeckData or UpdateDeckData must run first: they fill the slots, flag the card in slot
 * 0 as leader, and rebuild skillList and leaderSkill, which every later method reads. The bonus
 * path runs through FormatSoulBBB. It sums each matching card's soul, scaled by leader and support
 * passive effects, and multiplies it by the rate from GetBbbAddValue. The pop-up path turns the
 * deck's and a support's skills into numbered rows and passes them to prefab instances parented
 * under the calling controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeckInfo
{
    /// <summary>
    /// Deck number, read from the "deck_id" entry by setDeckData.
    /// </summary>
    public int id;
    /// <summary>
    /// Cards in slot order; slot i of the source data lands at index i-1, and index 0 is the one
    /// flagged as leader.
    /// </summary>
    public List<CardInfo> cardList;

    /// <summary>
    /// Normal skills of the filled slots in slot order, rebuilt by setDeckData and UpdateDeckData;
    /// empty slots add nothing, so it can hold fewer than five entries.
    /// </summary>
    public List<SkillInfo> skillList { get; private set; }
    /// <summary>
    /// Leader skill of the card in slot 0, or an empty SkillInfo when that slot has none; the stage
    /// bonus reads its effects.
    /// </summary>
    public SkillInfo leaderSkill;

    /// <summary>
    /// Builds a fresh list on every read, so callers may change it without touching skillList; the
    /// normal skills come first and the leader skill, when not null, comes last.
    /// </summary>
    public List<SkillInfo> allSkillList
    {
        get
        {
            List<SkillInfo> result = new List<SkillInfo>();

            foreach (var sklist in skillList)
            {
                result.Add(sklist);
            }

            if (leaderSkill != null)
            {
                result.Add(leaderSkill);
            }

            return result;
        }
    }

    /// <summary>
    /// Slot index that setDeckData and UpdateDeckData treat as the leader.
    /// </summary>
    public  const int LEADER_CARD_KEY_INDEX = 0;

    /// <summary>
    /// Starts with no cards. leaderSkill is an empty SkillInfo rather than null, so the bonus
    /// methods can walk its effects before any data is loaded.
    /// </summary>
    public DeckInfo()
    {
        cardList = new List<CardInfo>();
        skillList = new List<SkillInfo>();
        leaderSkill = new SkillInfo();
    }

    /// <summary>
    /// Copies references only, so the new deck shares the same card and skill lists and leader
    /// skill with in_deck; a change made through either deck shows in both.
    /// </summary>
    public DeckInfo(DeckInfo in_deck)
    {
        id = in_deck.id;
        cardList = in_deck.cardList;
        skillList = in_deck.skillList;
        leaderSkill = in_deck.leaderSkill;
    }

    /// <summary>
    /// Returns the first card whose isLeader flag is set, or null when none is set. The flag is
    /// only kept current by setDeckData and UpdateDeckData.
    /// </summary>
    public CardInfo getLeader
    {
        get
        {
            foreach (var c in cardList)
            {
                if(c.isLeader)
                {
                    return c;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Uses the same isLeader scan as getLeader, so it is true exactly when getLeader would return
    /// a card.
    /// </summary>
    public bool haveLeader
    {
        get
        {
            foreach (var c in cardList)
            {
                if(c.isLeader)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Matches on seq_id rather than object identity, so a separate CardInfo with the same seq_id
    /// counts as in the deck; card must not be null.
    /// </summary>
    public bool CardIsInDeck(CardInfo card)
    {
        foreach (CardInfo c in cardList)
        {
            if (card.seq_id == c.seq_id) return true;
        }
        return false;
    }

    /// <summary>
    /// Maps an attribute number from 1 to 5 to the deck-wide total of one soul colour; any other
    /// value, including 0, gives 0.
    /// </summary>
    public int activeSoul(int attribute)
    {
        switch (attribute)
        {
            case 1: //トレンド
                return redSoul;
            case 2://クール
                return blueSoul;
            case 3://キュート
                return greenSoul;
            case 4://ビビット
                return yellowSoul;
            case 5://スタイリッシュ
                return purpleSoul;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Passes every argument straight through to FormatSoulBBB.
    /// </summary>
    public float GetSoulBBB(
        StageInfoBase in_stageData, 
        int in_attribute = 0,
        bool in_isPassiveSoulAdd = false, 
        EventInfo in_eventInfo = null,
        SupportInfo in_support = null
        )
    {
        return FormatSoulBBB(in_stageData, in_attribute, in_isPassiveSoulAdd, in_eventInfo, in_support);
    }

    /// <summary>
    /// Only cards whose band_id equals the stage's band_id contribute; all others add 0. Passive
    /// type-15 effects stack by compounding. For example, 1000 soul with leader rates of 0.1 and
    /// 0.2 becomes 1100, then 1320; at a rate of 0.5 that card adds 660.
    /// </summary>
    public float FormatSoulBBB(
        StageInfoBase in_stageData, 
        int in_attribute = 0,
        bool in_isPassiveSoulAdd = false,
        EventInfo in_eventInfo = null,
        SupportInfo in_support = null
        )
    {
        float totalBBB = 0;

        float useSoul = 0;
        
        // The rate is worked out once per call, and the same value multiplies every card's soul.
        float bSoulAdd = this.GetBbbAddValue(in_support);

        foreach (var deckCard in this.cardList)
        {
            // Reset for each card so a non-matching card adds 0 rather than the previous card's
            // value.
            useSoul = 0;
            //現在のステージのbandの場合のみ計算を行う
            if (in_stageData.band_id == deckCard.band_id)
            {
                useSoul = deckCard.activesSul(deckCard.attribute);
                //強制的に属性を指定したい場合（例：コラボBOSSの敵の属性がデッキの属性に依存している）
                if (in_attribute != 0)
                {
                    // A non-zero in_attribute replaces the card's own attribute value computed
                    // just above.
                    useSoul = deckCard.activesSul(in_attribute);
                }

                //リーダーのSkillを判断して、スキル強化対象の場合は処理をする
                if (in_isPassiveSoulAdd)
                {
                    // Each skillType 15 effect multiplies the running value by one plus its
                    // actPowerRational, so several such effects compound rather than add.
                    foreach(int skillTargetIndex in leaderSkill.dicSkillEffect.Keys)
                    {
                        if (leaderSkill.dicSkillEffect[skillTargetIndex].skillType == 15)
                        {
                            //スキル対象の場合、
                            useSoul += (useSoul * leaderSkill.dicSkillEffect[skillTargetIndex].actPowerRational);
                        }
                    }

                    // Support leader effects apply only when the support is a friend or an NPC, or
                    // when BoosterMstData reports a passive booster for this stage and event.
                    if (in_support != null)
                    {
                        var spLeaderSkill = in_support.leaderCard.leaderSkill;

                        if (in_support.isFriend || in_support.isNpc|| BoosterMstData.isUsedPassiveBooster(in_stageData.stage_type, in_eventInfo, in_stageData.event_type))
                        {
                            foreach(int skillTargetIndex in spLeaderSkill.dicSkillEffect.Keys)
                            {
                                if (spLeaderSkill.dicSkillEffect[skillTargetIndex].skillType == 15)
                                {
                                    //スキル対象の場合、
                                    useSoul += (useSoul * spLeaderSkill.dicSkillEffect[skillTargetIndex].actPowerRational);
                                }
                            }
                        }
                    }
                }

                // The final per-card value, already raised by the passive effects, is scaled by
                // the shared rate and added to the total.
                totalBBB += (useSoul * bSoulAdd);
            }
        }

        return totalBBB;
    }

    
    /// <summary>
    /// Starts from 0.5 and adds actPowerRational for every skillType 19 effect of the leader and
    /// every skillType 74 effect on any card's normal skill. For example, one 0.1 leader effect and
    /// one 0.05 card effect give 0.65.
    /// </summary>
    public float GetBbbAddValue(SupportInfo in_support = null)
    {
        float base_bbb_rate = 0.5f;

        foreach (SkillEffect se in this.leaderSkill.dicSkillEffect.Values)
        {
            if (se.skillType == 19)
            {
                base_bbb_rate += se.actPowerRational;
            }
        }

        foreach (CardInfo ci in this.cardList)
        {
            // Cards whose normal skill has no effect dictionary are skipped instead of being
            // iterated.
            if (ci.normalSkill.dicSkillEffect == null)
            {
                continue;
            }

            foreach (SkillEffect se in ci.normalSkill.dicSkillEffect.Values)
            {
                if (se.skillType == 74)
                {
                    base_bbb_rate += se.actPowerRational;
                }
            }
        }

        // Unlike FormatSoulBBB, this adds the support's effects only for a friend or an NPC; the
        // passive booster is not checked here.
        if (in_support != null && in_support.leaderCard != null)
        {
            if (in_support.isFriend || in_support.isNpc)
            {
                foreach (SkillEffect se in in_support.leaderCard.leaderSkill.dicSkillEffect.Values)
                {
                    if (se.skillType == 19)
                    {
                        base_bbb_rate += se.actPowerRational;
                    }
                }

                foreach (SkillEffect se in in_support.leaderCard.normalSkill.dicSkillEffect.Values)
                {
                    if (se.skillType == 74)
                    {
                        base_bbb_rate += se.actPowerRational;
                    }
                }
            }
        }

        return base_bbb_rate;
    }

    /// <summary>
    /// Sums the field over every entry in cardList, so the placeholder cards in empty slots are
    /// included too; the four totals below work the same way.
    /// </summary>
    public int redSoul
    {
        get
        {
            int num = 0;
            foreach (var c in cardList)
            {
                num += c.red_soul;
            }
            return num;
        }
    }
    public int blueSoul
    {
        get
        {
            int num = 0;
            foreach (var c in cardList)
            {
                num += c.blue_soul;
            }
            return num;
        }
    }
    public int greenSoul
    {
        get
        {
            int num = 0;
            foreach (var c in cardList)
            {
                num += c.green_soul;
            }
            return num;
        }
    }
    public int yellowSoul
    {
        get
        {
            int num = 0;
            foreach (var c in cardList)
            {
                num += c.yellow_soul;
            }
            return num;
        }
    }
    public int purpleSoul
    {
        get
        {
            int num = 0;
            foreach (var c in cardList)
            {
                num += c.purple_soul;
            }
            return num;
        }
    }


    /// <summary>
    /// Recomputes the leader flag, leaderSkill and skillList from the cards as they now sit, for
    /// example after slots were rearranged. cardList must hold at least five entries, or indexing
    /// throws.
    /// </summary>
    public void UpdateDeckData()
    {
        this.skillList = new List<SkillInfo>();
        this.leaderSkill = new SkillInfo();

        for (var i = 1; i <= 5; i++)
        {
            int index = i - 1;
            bool isLeader = false;
            if (index == LEADER_CARD_KEY_INDEX)
            {
                // A leader card without a leader skill still leaves leaderSkill as an empty
                // SkillInfo rather than null.
                this.leaderSkill = cardList[index].leaderSkill != null ? cardList[index].leaderSkill : new SkillInfo();

                isLeader = true;
            }

            if (cardList[index].normalSkill != null)
            {
                this.skillList.Add(cardList[index].normalSkill);
            }

            //リーダーかどうか
            cardList[index].isLeader = isLeader;
        }
    }


    /// <summary>
    /// Expects keys "deck_id" and "card_1" to "card_5". Every slot gets a placeholder CardInfo
    /// first, so cardList always ends with five entries even when the data has empty or missing
    /// slots.
    /// </summary>
    public void setDeckData(Dictionary<string, object> i_deck)
    {
        this.id = Utility.changeIntItem(i_deck["deck_id"]);
        cardList = new List<CardInfo>();
        this.skillList = new List<SkillInfo>();
        this.leaderSkill = new SkillInfo();
        for (var i = 1; i <= 5; i++)//カードを5枚用意する
        {
            CardInfo card = new CardInfo();
            cardList.Add(card);
            //カードのセット枠があるかどうか
            if (i_deck.ContainsKey("card_" + i) && i_deck["card_" + i].GetType() == typeof(Dictionary<string, object>))
            {
                Dictionary<string, object> card_data = (Dictionary<string, object>)i_deck["card_" + i];
                //セットされているカードデータがあるかどうか
                if (card_data.ContainsKey("card_id"))
                {
                    Messages.DebugLog("CARD_ADD" + i);
                    int index = i - 1;
                    // The card is built with its zero-based slot index, so "card_1" becomes slot
                    // 0.
                    CardInfo cardinfo = new CardInfo((index), card_data); //カード作る
                    if (index == LEADER_CARD_KEY_INDEX)
                    {
                        cardinfo.isLeader = true;
                        if (cardinfo.leaderSkill != null)
                        {
                            this.leaderSkill = cardinfo.leaderSkill;
                        }
                    }

                    // Replaces the placeholder added at the start of this iteration.
                    cardList[index] = cardinfo;

                    if (cardinfo.normalSkill != null)
                    {
                        this.skillList.Add(cardinfo.normalSkill);
                    }
                }
            }
        }

        Messages.DebugLog("========CHECK_DECK_INFO=======");
        // Reading indices 0 to 4 is in range here because the loop above always adds five cards.
        Messages.DebugLog("DECK_ID=" + id + "seqs:" + cardList[0].seq_id + "," + cardList[1].seq_id + "," + cardList[2].seq_id + "," + cardList[3].seq_id + "," + cardList[4].seq_id);
    }

    /// <summary>
    /// Looks up a card by seq_id and returns the first match, or null when the id is not in the
    /// deck.
    /// </summary>
    public CardInfo GetCardInfo(int in_userCardId)
    {
        for (int i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].seq_id == in_userCardId)
            {
                return this.cardList[i]; 
            }
        }
        
        return null;
    }


    //サポート選択時の詳細画面で使用
    public void ViewPassiveSkillPopupModal(
        SupportInfo in_supportInfo,
        common_Controller in_callObject)
    {
        // Does nothing while any modal is open, so pop-ups are never stacked on top of each other.
        if (ObjectManager.Instance.sceneCon.modalCount > 0)
        {
            return;
        }

        // Passive rows list only the leader card, followed by the support's leader skill when a
        // support is given.
        this.MakeSkillModal(SkillInfo.SKILL_TYPE.PASSIVE, in_callObject, in_supportInfo);
    }


    //ライブ選択時の詳細画面で使用
    public void ViewActiveSkillPopupModal(
        SupportInfo in_supportInfo,
        common_Controller in_callObject)
    {
        if (ObjectManager.Instance.sceneCon.modalCount > 0)
        {
            return;
        }

        // Active rows list every card's normal skill, followed by the support's normal skill when
        // a support is given.
        this.MakeSkillModal(SkillInfo.SKILL_TYPE.ACTIVE, in_callObject, in_supportInfo);
    }
    
    //スキル用のポップアップモーダルを作成する
    public void MakeSkillModal(
        SkillInfo.SKILL_TYPE in_skillType,
        common_Controller in_callObject,
        SupportInfo in_supportInfo = null
        )
    {
        // Row keys start at 1 in display order: deck rows first, then the support row at Count +
        // 1.
        Dictionary<int, PartDetailCellInCellArg> dicListData = new Dictionary<int, PartDetailCellInCellArg>();

        //スキル情報を追加
        this.SetSkillListMyDeck(dicListData, in_skillType, true);

        if (in_supportInfo != null)
        {
            this.SetSkillListSupport(dicListData, in_supportInfo, in_skillType);
        }


        //アサートスキルなら水色
        //パッシブスキルなら黄色
        //ポップアップタイトルの設定
        PartDetailCellArg taitleArg = GetSkillModalTitle(in_skillType);
    

        //ポップインの親
        GameObject popupModal = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/C_CommonItems/modal/PopupModal/PopupModal")) as GameObject;
        // Parenting the pop-up under the caller ties its lifetime to the caller's object.
        popupModal.transform.parent = in_callObject.transform;

        //ポップインデータ
        GameObject popInDataList = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/C_CommonItems/modal/PopupModal/PopInDataList")) as GameObject;
        popInDataList.transform.parent = popupModal.transform;
        popInDataList.transform.GetComponent<PopInDataList>().SetActive(
            taitleArg, //タイトルパーツ情報
            dicListData //リストの中身のデータ
        );

        // Raises the title cell 5 units above where PopInDataList placed it.
        popInDataList.transform.GetComponent<PopInDataList>().objTitleCell.transform.localPosition += new UnityEngine.Vector3(0f, 5f, 0f);


        // The caller's GameObject is passed so that PopupModal can call back into it.
        popupModal.transform.GetComponent<PopupModal>().SetActive(
            in_callObject.gameObject,//このゲームオブジェクトのコールバックを呼ぶ
            popInDataList, //ポップインの対象のゲームオブジェクト
            new UnityEngine.Vector3(0f, 0f, 0f) //位置指定
        );
    }


    
    //全部スキル
    public void ViewAllSkillPopupModal(
        common_Controller in_callObject,
        SupportInfo in_supportInfo = null)
    {
        // Same open-modal guard as the single-type views.
        if (ObjectManager.Instance.sceneCon.modalCount > 0)
        {
            return;
        }

        this.MakeAllSkillModal(in_callObject, in_supportInfo);
    }
    
    //スキル用のポップアップモーダルを作成する
    public void MakeAllSkillModal(
        common_Controller in_callObject,
        SupportInfo in_supportInfo = null
        )
    {
        // Passive rows are built first so that this list becomes the first entry in the list
        // handed to PopupModal below.
        Dictionary<int, PartDetailCellInCellArg> dicListDataPassive = new Dictionary<int, PartDetailCellInCellArg>();
        //スキル情報を追加
        this.SetSkillListMyDeck(dicListDataPassive, SkillInfo.SKILL_TYPE.PASSIVE, true);

        if (in_supportInfo != null)
        {
            this.SetSkillListSupport(dicListDataPassive, in_supportInfo, SkillInfo.SKILL_TYPE.PASSIVE);
        }


        //アサートスキルなら水色
        //パッシブスキルなら黄色
        //ポップアップタイトルの設定
        PartDetailCellArg taitlePassiveArg = GetSkillModalTitle(SkillInfo.SKILL_TYPE.PASSIVE);





        // A separate dictionary is needed because both lists number their rows from 1; merging
        // them would make Add throw on duplicate keys.
        Dictionary<int, PartDetailCellInCellArg> dicListData = new Dictionary<int, PartDetailCellInCellArg>();
        //スキル情報を追加
        this.SetSkillListMyDeck(dicListData, SkillInfo.SKILL_TYPE.ACTIVE, true);

        if (in_supportInfo != null)
        {
            this.SetSkillListSupport(dicListData, in_supportInfo, SkillInfo.SKILL_TYPE.ACTIVE);
        }


        //アサートスキルなら水色
        //パッシブスキルなら黄色
        //ポップアップタイトルの設定
        PartDetailCellArg taitleActiveArg = GetSkillModalTitle(SkillInfo.SKILL_TYPE.ACTIVE);
    


        //ポップインの親
        GameObject popupModal = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/C_CommonItems/modal/PopupModal/PopupModal")) as GameObject;
        popupModal.transform.parent = in_callObject.transform;

        //ポップインデータ1
        GameObject popInPassiveDataList = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/C_CommonItems/modal/PopupModal/PopInDataList")) as GameObject;
        popInPassiveDataList.transform.parent = popupModal.transform;
        popInPassiveDataList.transform.GetComponent<PopInDataList>().SetActive(
            taitlePassiveArg, //タイトルパーツ情報
            dicListDataPassive //リストの中身のデータ
        );

        //ポップインデータ2
        GameObject popInDataList = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/C_CommonItems/modal/PopupModal/PopInDataList")) as GameObject;
        popInDataList.transform.parent = popupModal.transform;
        popInDataList.transform.GetComponent<PopInDataList>().SetActive(
            taitleActiveArg, //タイトルパーツ情報
            dicListData //リストの中身のデータ
        );



        // Order here decides the order of the two sections: passive, then active.
        List<GameObject> gameObjectList = new List<GameObject>(){popInPassiveDataList,popInDataList};


        popupModal.transform.GetComponent<PopupModal>().SetActive(
            in_callObject.gameObject,//このゲームオブジェクトのコールバックを呼ぶ
            gameObjectList, //ポップインの対象のゲームオブジェクト
            new UnityEngine.Vector3(0f, 0f, 0f) //位置指定
        );
    }



    /// <summary>
    /// Passive and active get different title text and background colour; any other type keeps the
    /// template defaults for those two fields, but still gets the shared colour, size and depth set
    /// below.
    /// </summary>
    public PartDetailCellArg GetSkillModalTitle(SkillInfo.SKILL_TYPE in_skillType)
    {
        PartDetailCellArg taitleArg = new PartDetailCellArg();
        taitleArg.SetTemplateSetting(PartDetailCellArg.TEMPLATE_TYPE.TITLE_TYPE01);

        if (in_skillType == SkillInfo.SKILL_TYPE.PASSIVE)
        {
            taitleArg.textMain = "パッシブスキル";
            taitleArg.colorBgImage = gameConfig.COLOR_POPUP_TITLE_PASSIVE;
            taitleArg.posMainText = new UnityEngine.Vector3(-76f, 0f, 0f);
        }
        else if (in_skillType == SkillInfo.SKILL_TYPE.ACTIVE)
        {
            taitleArg.textMain = "アクティブスキル";
            taitleArg.colorBgImage = gameConfig.COLOR_POPUP_TITLE_ACTIVE;
            taitleArg.posMainText = new UnityEngine.Vector3(-76f, 0f, 0f);
        }

        taitleArg.colorMainText = UnityEngine.Color.white;
        taitleArg.scaleBgImage = new UnityEngine.Vector3(450f, 32f, 0f);
        taitleArg.depthBase = 100;

        return taitleArg;
    }


    /// <summary>
    /// Appends one row for the support's leader card, keyed Count + 1 so it follows the deck rows.
    /// For example, after five active rows it is key 6, and after the single passive leader row it
    /// is key 2. in_supportInfo.leaderCard must be set.
    /// </summary>
    public void SetSkillListSupport(
        Dictionary<int, PartDetailCellInCellArg> in_dicListData,
        SupportInfo in_supportInfo,
        SkillInfo.SKILL_TYPE in_skillType,
        StageInfoBase in_stage = null
        )
    {
        PartDetailCellInCellArg cellArg = new PartDetailCellInCellArg();
        cellArg.SetTemplateSetting(PartDetailCellInCellArg.TEMPLATE_TYPE.POP_IN_MODAL_LIST);

        cellArg.topRowCellArg.textOnIcon = string.Empty;

        cellArg.topRowCellArg.spriteIconImage = AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.Friend01;
        cellArg.topRowCellArg.colorIconImage = new UnityEngine.Color(1f, 1f, 1f, 1f);
        cellArg.topRowCellArg.scaleIconImage = new UnityEngine.Vector3(36f, 30f, 0f);
        cellArg.topRowCellArg.posIconImage = new UnityEngine.Vector3(-185f, 0f, 0f);


        if (in_skillType == SkillInfo.SKILL_TYPE.PASSIVE)
        {
            // The support's passive skill name is always shown; only the description depends on
            // whether the skill takes effect.
            cellArg.topRowCellArg.textMain = in_supportInfo.leaderCard.leaderSkill.name;

            if (in_supportInfo.isFriend || in_supportInfo.isNpc)
            {
                cellArg.underRowCellArg.textMain = in_supportInfo.leaderCard.leaderSkill.description;
            }
            else if (BoosterMstData.isUsedPassiveBooster(SelectStageData.stage.stage_type, SelectStageData.eventInfo, SelectStageData.selected_event_type))
            {
                cellArg.underRowCellArg.textMain = in_supportInfo.leaderCard.leaderSkill.description;
            }
            else
            {
                    // Without friend, NPC or booster status, a red notice replaces the
                    // description.
                    cellArg.underRowCellArg.textMain = "ゲストはパッシブスキルが発動しません";
                    cellArg.underRowCellArg.colorMainText = UnityEngine.Color.red;
                
                
            }
        }
        else
        {
            cellArg.topRowCellArg.textMain = in_supportInfo.leaderCard.normalSkill.name;
            cellArg.underRowCellArg.textMain = in_supportInfo.leaderCard.normalSkill.description;
        }

        in_dicListData.Add(in_dicListData.Count + 1, cellArg);
    }


    //スキルリストをセットする
    //セット条件が利用したいスキル以外だった場合表示スキップ
    public void SetSkillListMyDeck(
        Dictionary<int, PartDetailCellInCellArg> in_dicListData,
        SkillInfo.SKILL_TYPE in_skillType,
        bool in_isValid = true
        )
    {
        // num rises only for rows that are actually added. Active rows for a deck led from slot 0
        // get keys 1 to 5, shown as MAIN, 2, 3, 4 and 5; passive gives just key 1 for the leader.
        int num = 1;
        foreach (var card in this.cardList)
        {
            // With in_isValid true, passive lists show only the leader card, because only its
            // passive skill applies.
            if (in_skillType == SkillInfo.SKILL_TYPE.PASSIVE && in_isValid && !card.isLeader)
            {
                continue;
            }

            PartDetailCellInCellArg cellArg = new PartDetailCellInCellArg();
            cellArg.SetTemplateSetting(PartDetailCellInCellArg.TEMPLATE_TYPE.POP_IN_MODAL_LIST);

            if (card.isLeader)
            {
                cellArg.topRowCellArg.textOnIcon = "MAIN";
                cellArg.topRowCellArg.colorOnIconText = new UnityEngine.Color(1f, 1f, 0f, 1f);

                cellArg.topRowCellArg.colorIconImage = new UnityEngine.Color(0f, 0f, 1f, 1f);
            }
            else
            {
                cellArg.topRowCellArg.textOnIcon = num.ToString();
            }

            if (in_skillType == SkillInfo.SKILL_TYPE.PASSIVE)
            {
                // An empty name or description is shown as a dashed placeholder so the row is
                // never blank; the card's leaderSkill or normalSkill must not be null.
                cellArg.topRowCellArg.textMain = (card.leaderSkill.name == string.Empty ? "------------" : card.leaderSkill.name);
                cellArg.underRowCellArg.textMain = (card.leaderSkill.description == string.Empty ? "------------" : card.leaderSkill.description);
            }
            else if (in_skillType == SkillInfo.SKILL_TYPE.ACTIVE)
            {
                cellArg.topRowCellArg.textMain = (card.normalSkill.name == string.Empty ? "------------" : card.normalSkill.name);
                cellArg.underRowCellArg.textMain = (card.normalSkill.description == string.Empty ? "------------" : card.normalSkill.description);
            }


            // The dictionary must not already contain num, because Add throws on a duplicate key.
            in_dicListData.Add(num, cellArg);
            num++;
        }
    }



    /// <summary>
    /// Replaces skillList by reference. It leaves leaderSkill and the cards' isLeader flags
    /// unchanged.
    /// </summary>
    public void SetSkillList(List<SkillInfo> sklist)
    {
        skillList = sklist;
    }

}
