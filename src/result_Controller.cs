/*
 * Runs the result screen after a rhythm stage and walks it through a chain of server calls keyed
 * on the inherited btnStatus. Start may first fetch a token when the last play time is over 30
 * minutes off, then fetches the stage's rank thresholds, grades the play and posts the result. The
 * reply fills gifts, stage updates, challenges and soundoll, and the band list (plus the quest
 * list when something new opened) is refetched. Only then are the effects shown. The next button
 * steps through loser or store modals, the challenge modal and the tutorial end, and finally loads
 * the main menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;


public class result_Controller : RootController
{
    /// <summary>
    /// Step values stored in btnStatus; they are only compared for equality, so their order does
    /// not follow the flow. The negative values cover the fetches before the result is posted, and
    /// STATE_OFFSET is the idle value set while grading.
    /// </summary>
    private const int STATE_OFFSET = 0;
    private const int STATE_GET_TOKEN = STATE_OFFSET - 2;
    private const int STATE_GET_RANK = STATE_OFFSET - 1;
    private const int STATE_UPDATE_CLEARS = STATE_OFFSET + 1;
    private const int STATE_UPDATE_END = STATE_OFFSET + 2;
    private const int STATE_GET_BAND_INFO = STATE_OFFSET + 21;
    private const int STATE_GET_STAGE_INFO = STATE_OFFSET + 22;
    private const int STATE_RESULT_EFFECT = STATE_OFFSET + 3;
    private const int STATE_PUSH_INFO = STATE_OFFSET + 4;
    private const int STATE_CALL_CHALLENGE = STATE_OFFSET + 5;
    private const int STATE_FACEBOOK = STATE_OFFSET + 6;
    private const int STATE_ALL_END = STATE_OFFSET + 9;

    /// リザルト情報
    private OtoStageResult result;
    /// ランク情報
    private RankInfo stage_rank;

    /// チュートリアルかどうか
    private bool tutorial_flg;
    // 2階層先を取れる機能があるかどうか
    private bool quest_get_flg = false;
    // データの再セットをする必要があるかどうか
    private bool data_restart_flg = false;


    /// クリア情報
    private int clearFlags;

    /// GET サウンドル
    private int get_soundoll;

    // バンドIDをコピー
    private int band_id;
    // クエストIDをコピー
    private int quest_id;
    // ステージ番号
    private int stage_id;

    /// <summary>
    /// Copy of result.Score taken in checkResult; it is both posted to the server and graded by
    /// checkRank.
    /// </summary>
    private int send_score;

    /// <summary>
    /// Notice text for a newly opened stage, built in makeNewInformation and passed to the
    /// challenge modal; it stays null when no next stage came back.
    /// </summary>
    private string newInfomation;

    /// <summary>
    /// Challenges cleared by this play, keyed by challenge id and rebuilt on every successUpdate.
    /// </summary>
    private Dictionary<int, ChallengeInfo> challenge_dict;

    //	リトライ本当にするか問い合わせ
    private bool ReCheck_Rety;

    /// <summary>
    /// Gifts from this play, each with a count of 1; an empty array when none were parsed.
    /// </summary>
    private ItemInfo[] gift_items;

    /// <summary>
    /// Stage snapshot handed to the result effect, taken from SelectStageData.stage when the result
    /// is posted.
    /// </summary>
    private StageInfoBase end_stage;
    /// <summary>
    /// 初回クリアしたかどうか
    /// </summary>
    private bool first_clear_flg = true;


    /// Use this for initialization
    void Start()
    {
        // Frees unused assets and forces a collection before the result screen's server calls
        // begin.
        Messages.DebugLog("Result_Controller.cs   Method:Start");
        //アセットの解放
        Resources.UnloadUnusedAssets();
        GC.Collect();

        //トップの黒いバーを席孔
        Binding.SetStatusBar(true);

        // Chooses between fetching a token first or going straight to the rank fetch.
        checkPlayDate();
    }

    //　30分経っているか調べる
    void checkPlayDate()
    {
        Messages.DebugLog(UserData.sleap_date.Subtract(DateTime.Now.Add(UserData.seaver_date_diff)).TotalSeconds.ToString());
        // Compares the last play time with the device clock shifted by the server offset. For
        // example, a play time of 10:00 and an adjusted now of 10:45 give 45 minutes, which is
        // over 30, so a token fetch comes first. Abs makes a play time 45 minutes ahead count the
        // same way.
        if (Mathf.Abs((float)UserData.oto_play_date.Subtract(DateTime.Now.Add(UserData.seaver_date_diff)).TotalMinutes) > 30f) {
            // The state is set before the request so that setJsonData knows to follow the reply
            // with getRankInfo.
            btnStatus = STATE_GET_TOKEN;
            ConnectContainer connectContainer = new ConnectContainer();
            connectContainer.url = "http://api.rhythm-game.example/1/index/start2";
            connectContainer.key_value.Add("user_id", UserData.id.ToString());
            getJson(connectContainer);
        } else {
            getRankInfo();
        }
    }

    void getRankInfo()
    {
        // Rank thresholds must arrive before grading; the reply lands in setJsonData, which calls
        // setActive.
        btnStatus = STATE_GET_RANK;
        ConnectContainer connectContainer = new ConnectContainer();
        connectContainer.url = "http://api.rhythm-game.example/1/quest/getStageOne";
        connectContainer.key_value.Add("user_id", UserData.id.ToString());
        connectContainer.key_value.Add("stage_id", SelectStageData.stage.id.ToString());
        getJson(connectContainer);
    }

    // Jsonデータを受け取った時の処理
    public override void setJsonData(System.Object i_json)
    {
        // Dispatches each JSON reply by the step that sent the request, so every request site sets
        // btnStatus before calling getJson.
        switch (btnStatus) {
            case STATE_GET_TOKEN:
                getRankInfo();
                break;
            case STATE_GET_RANK:
                // Builds the score thresholds that checkRank and the debug result in checkResult
                // read; setActive must come after this.
                stage_rank = new RankInfo();
                stage_rank.setRank(i_json as Dictionary<string, System.Object>);
                setActive();
                break;
            case STATE_GET_BAND_INFO:
                BandData.addBandList(i_json as List<System.Object>);

                // quest_get_flg is set by makeNewInformation or makeChallengeItems when something
                // new opened, so the quest list is refetched before the effects run.
                if (quest_get_flg) {
                    btnStatus = STATE_GET_STAGE_INFO;
                    ConnectContainer connectContainer = new ConnectContainer();
                    connectContainer.url = "http://api.rhythm-game.example/1/quest/getQuest";
                    connectContainer.key_value.Add("user_id", UserData.id.ToString());
                    getJson(connectContainer);
                } else {
                    btnStatus = STATE_UPDATE_END;
                    makeEffects();
                }

                break;
            case STATE_GET_STAGE_INFO:
                QuestData.addQuestInfo(i_json as List<System.Object>);

                btnStatus = STATE_UPDATE_END;
                // The effect is built here, before the new-stage marker below is set on the shared
                // quest data.
                makeEffects();

                // Runs only when the stage was not cleared before this play but is cleared in the
                // refreshed quest data. The sorted id list then gives the next stage, e.g. ids
                // [3,1,2] sort to [1,2,3], stage 2 is found at index 1, and stage 3 gets
                // new_stage_effect.
                if (!SelectStageData.stage.checkStageClear() && QuestData.questList[quest_id].stageList[stage_id].checkStageClear()) {
                    QuestInfo quest = QuestData.questList[quest_id];
                    quest.stageIDs.Sort();
                    int currentStageId = quest.stageIDs.BinarySearch(stage_id);
                    if (currentStageId + 1 < quest.stageIDs.Count) {
                        // まだ次のステージが存在する
                        int next_stage_id = quest.stageIDs[currentStageId + 1];
                        if (quest.stageList.ContainsKey(next_stage_id)) {
                            QuestData.questList[quest_id].stageList[next_stage_id].new_stage_effect = true;
                        }
                    }
                }

                break;
            default:
                setActive();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the base class's tsusinCheck once per frame.
        tsusinCheck();
    }

    void checkAspect()
    {
    }

    public void setActive()
    {
        checkAspect();
        // Returns to the idle step while grading; sendStageInfo moves it on.
        btnStatus = STATE_OFFSET;
        // Must run before the flags below, because they read result.StageCleared.
        checkResult();

        // tutorial_flg is simply the inverse of gameConfig.endTutorialMode.
        if (gameConfig.endTutorialMode) {
            tutorial_flg = false;
        } else {
            tutorial_flg = true;
        }
        // First clear means the stage was not marked cleared before this play and this play
        // cleared it; endInformation uses this to decide on setEvent.
        if (!SelectStageData.stage.isCleard && result.StageCleared) {
            first_clear_flg = true;
        } else {
            first_clear_flg = false;
        }

        sendStageInfo();
    }

    void checkResult()
    {
        // The launcher's result is consumed once and set to null at the end, so a second call
        // falls into the debug branch.
        if (OtoGameLauncher.Instance.StageResult != null) {
            result = OtoGameLauncher.Instance.StageResult;
            // A given-up play is always treated as not cleared, which makes clearFlags 0 and
            // checkRank return 0.
            if (result.StageGivenUp) {
                result.StageCleared = false;
            }
            if (result.StageCleared) {
                clearFlags = 1;
            } else {
                clearFlags = 0;
            }
        } else {
            // 以下デバッグ用のデータ作成
            result = new OtoStageResult();
            result.BgmName = "BGM Name";

            result.IsPerfectCombo = true;

            result.NumGreatPerformance = 122;
            result.NumGoodPerformance = 1;
            result.NumBadPerformance = 0;

            result.NumMissed = 0;

            result.NumMaxCombo = 999;

            result.Rank = OtoStageResult.RANK.B;

            result.NumReceivedGift = 3;

            // Debug score sits 1% above the S threshold, so it needs stage_rank to have been
            // loaded by the rank fetch.
            result.ScoreBase = (int)(stage_rank.score_grade_s * 1.01f);

            result.StageCleared = true;

            // The master bonus replaces the full-combo bonus when there are also no good-level
            // hits; a play that is not a perfect combo gets no bonus.
            if (result.IsPerfectCombo) {
                result.BonusScore = gameConfig.FULL_COMBO_BONUS;
                if (result.NumGoodPerformance == 0) {
                    result.BonusScore = gameConfig.MASTER_COMBO_BONUS;
                }
            } else {
                result.BonusScore = 0;
            }

            clearFlags = 1;
        }

        // The score is captured once here; later changes to result do not change what is posted or
        // graded.
        send_score = result.Score;

        Messages.DebugLog("score:" + result.Score + "combo:" + result.ComboBonus + "bonus:" + result.BonusScore + "skill:" + result.BonusFactor);

        OtoGameLauncher.Instance.StageResult = null;
    }

    public void sendStageInfo()
    {
        end_stage = SelectStageData.stage;


        int nRank = 0;
        // With no selected stage the grade stays 0, which is what the server receives.
        if (end_stage != null && result != null) {
            nRank = checkRank(send_score, stage_rank);
        }

        // データ送信
        string charaName = string.Empty;
        // Image name of the first character in the selected band's charaIdIndex order is posted
        // with the result.
        BandInfo selectBand = BandData.bandList[SelectStageData.band_id];
        charaName = selectBand.charaList[selectBand.charaIdIndex[0]].getImage_name(false);

        int giveUp = 0;
        if (result.StageGivenUp) {
            giveUp = 1;
        }
        ConnectContainer connectContainer = new ConnectContainer();
        connectContainer.url = "http://api.rhythm-game.example/1/game/resultGame";
        connectContainer.key_value.Add("user_id", UserData.id.ToString());
        connectContainer.key_value.Add("stage_id", SelectStageData.stage.id.ToString());
        connectContainer.key_value.Add("img_name", charaName);
        connectContainer.key_value.Add("grade", nRank.ToString());
        connectContainer.key_value.Add("score", send_score.ToString());
        connectContainer.key_value.Add("combo_count", result.NumMaxCombo.ToString());
        connectContainer.key_value.Add("good_count", result.NumBadPerformance.ToString());
        connectContainer.key_value.Add("cool_count", result.NumGoodPerformance.ToString());
        connectContainer.key_value.Add("excellent_count", result.NumGreatPerformance.ToString());
        connectContainer.key_value.Add("miss_count", result.NumMissed.ToString());
        connectContainer.key_value.Add("bad_count", result.NumBadPerformance.ToString());
        connectContainer.key_value.Add("gift_cnt", result.NumReceivedGift.ToString());
        connectContainer.key_value.Add("clear_flg", clearFlags.ToString());
        connectContainer.key_value.Add("giveup_flg", giveUp.ToString());
        // フルコン・マスコン
        int fullComboFlag = 0;
        int masterComboFlag = 0;

        // Full combo needs a cleared play with no misses and no bad hits; master combo also needs
        // no good hits. The flags are recomputed from the counts and overwrite
        // result.IsPerfectCombo, which makeNewInformation reads later.
        if (result.NumMissed == 0 && result.NumBadPerformance == 0 && result.StageCleared) {
            // ここはPerfecCが取れたかどうかのためクリアしている場合は取れる
            // マスコンとフルコン
            Messages.DebugLog("PerfectCombo");
            result.IsPerfectCombo = true;
            fullComboFlag = 1;
            if (result.NumGoodPerformance == 0) {
                Messages.DebugLog("masterCombo");
                masterComboFlag = 1;
            }
        } else {
            result.IsPerfectCombo = false;
        }
        connectContainer.key_value.Add("full_combo_flg", fullComboFlag.ToString());
        connectContainer.key_value.Add("master_combo_flg", masterComboFlag.ToString());
        updData(connectContainer);

        // Set after the post so that a failed update reaching recvNG_Message is routed to the
        // retry handling.
        btnStatus = STATE_UPDATE_CLEARS;
    }

    /// <summary>
    /// Maps a score to a grade code from 6 (GOD) down to 1 (D), or 0 when not cleared, and also
    /// writes the matching rank into result. Each test is strictly greater-than. For example, with
    /// thresholds SS 1000, S 800, A 600, B 400, C 200, a score of 800 is not above S, so it is
    /// graded A and returns 4.
    /// </summary>
    private int checkRank(int i_score, RankInfo i_rank)
    {
        Messages.DebugLog(i_score + ":" + i_rank.score_grade_ss + "," + i_rank.score_grade_s + "," + i_rank.score_grade_a + "," + i_rank.score_grade_b + "," + i_rank.score_grade_c);
        // 成功判定
        if (!result.StageCleared) {
            result.Rank = OtoStageResult.RANK.NOT_EVALUATED_YET;
            return 0;
        }

        // SS(★)
        if (i_score > i_rank.score_grade_ss) {
            result.Rank = OtoStageResult.RANK.GOD;
            return 6;
        }

        // S
        if (i_score > i_rank.score_grade_s) {
            result.Rank = OtoStageResult.RANK.S;
            return 5;
        }

        // A
        if (i_score > i_rank.score_grade_a) {
            result.Rank = OtoStageResult.RANK.A;
            return 4;
        }

        // B
        if (i_score > i_rank.score_grade_b) {
            result.Rank = OtoStageResult.RANK.B;
            return 3;
        }

        // C
        if (i_score > i_rank.score_grade_c) {
            result.Rank = OtoStageResult.RANK.C;
            return 2;
        }

        result.Rank = OtoStageResult.RANK.D;
        return 1;
    }

    // データ更新後の処理
    public override void successUpdate(System.Object i_json)
    {
        // Copies the selection ids used by the make methods below and by the reply handling in
        // setJsonData.
        band_id = SelectStageData.band_id;
        stage_id = SelectStageData.stage_id;
        // ステージを持つクエスト
        foreach (QuestInfo quest in QuestData.questList.Values) {
            if (quest.stageList.ContainsKey(stage_id)) quest_id = quest.id;
        }

        // ギフト情報
        makeGiftInformation((i_json as Dictionary<string, System.Object>)["gift"] as Dictionary<string, System.Object>);
        // 次のステージ情報
        makeNewInformation((i_json as Dictionary<string, System.Object>)["stage_result"] as Dictionary<string, System.Object>);
        // チャレンジ情報
        makeChallengeItems((i_json as Dictionary<string, System.Object>)["challenge"] as List<System.Object>);
        // ソウドル情報
        makeSoundoll(i_json as Dictionary<string, System.Object>);

        // Refetches the band list next; its reply in setJsonData decides whether the quest list
        // must be fetched as well.
        btnStatus = STATE_GET_BAND_INFO;
        ConnectContainer connectContainer = new ConnectContainer();
        connectContainer.url = "http://api.rhythm-game.example/1/band/getUserBandList";
        connectContainer.key_value.Add("user_id", UserData.id.ToString());
        getJson(connectContainer);
    }

    public override void missedUpdate(System.Object i_json)
    {
        // A failed result post only shows the connection error popup.
        popErrorWindow("電波状況が良くないようです。\nもう一度お試し下さい。\n◆注意◆\n表示上電波があっても場所によっては繋がりづらい場所があります。");
    }

    void makeSoundoll(Dictionary<string, System.Object> i_json)
    {
        // The reward is added to the local soundoll balance and kept in get_soundoll for the
        // effect.
        if (i_json.ContainsKey("get_soundoll")) {
            get_soundoll = Utility.changeIntItem(i_json["get_soundoll"]);
            UserData.soundoll += get_soundoll;
        }
    }

    /// <summary>
    /// Merges the gifts into the local item list and records the gift ids for this stage on disk.
    /// </summary>
    void makeGiftInformation(Dictionary<string, System.Object> i_json_g)
    {
        // リザルトクラスをセットしなおす
        List<ItemInfo> itemList = new List<ItemInfo>();
        // Builds a new list from the current items; new gifts are appended to it and
        // UserData.itemList is replaced once the loop ends.
        foreach (ItemInfo iItem in UserData.itemList) {
            itemList.Add(iItem);
            Messages.DebugLog(iItem.id + ":" + iItem.name + ":" + iItem.item_cnt);
        }

        List<ItemInfo> end_itemList = new List<ItemInfo>();
        try {
            foreach (KeyValuePair<string, System.Object> i_items in i_json_g) {
                // Every entry except the result key is one gift.
                if (i_items.Key != "result") {
                    ItemInfo get_item = setGiftOne(i_items.Value as Dictionary<string, System.Object>);
                    // Each gift counts as one, whatever item_count the server sent.
                    get_item.item_cnt = 1;
                    end_itemList.Add(get_item);
                    bool foundItemFlg = false;
                    foreach (ItemInfo addItem in itemList) {
                        // Only the first item with a matching id is increased; an unmatched gift
                        // is appended as a new item.
                        if (addItem.id == get_item.id && !foundItemFlg) {
                            foundItemFlg = true;
                            addItem.item_cnt += get_item.item_cnt;
                            Messages.DebugLog("ADD_CNT:" + addItem.item_cnt);
                        }
                    }
                    if (!foundItemFlg) {
                        itemList.Add(get_item);
                        Messages.DebugLog("ADD_ITM:" + get_item.id + ":" + get_item.item_cnt);
                    }
                }
            }
        } catch {
            // うまくいかない時用
        }
        UserData.itemList = itemList.ToArray();
        if (end_itemList.Count == 0) {
            gift_items = new ItemInfo[] { };
        } else {
            gift_items = end_itemList.ToArray();
        }

        //そのステージで獲得したアイテムidだけ格納する
        saveGiftInfo(SelectStageData.stage.id, gift_items);
    }

    /// <summary>
    /// Builds one ItemInfo from the gift's item_master using the user-data scene helper, then sets
    /// its count from item_count.
    /// </summary>
    ItemInfo setGiftOne(Dictionary<string, System.Object> i_item)
    {
        Dictionary<string, System.Object> i_item_mst = i_item["item_master"] as Dictionary<string, System.Object>;
        scene_Controller_UserDat setDatCs = new scene_Controller_UserDat();
        ItemInfo getItem = setDatCs.setItem_One(i_item_mst);
        getItem.item_cnt = Utility.changeIntItem(i_item["item_count"]);
        return getItem;
    }

    void makeNewInformation(Dictionary<string, System.Object> i_json_r)
    {
        // Event stages are not written back into the quest data.
        if (SelectStageData.stage.stage_type != StageInfoBase.STAGE_TYPE.EVENT) {
            if (i_json_r.ContainsKey("stage")) {
                StageInfo stageInfo = new StageInfo();
                stageInfo.setStageOne(i_json_r["stage"] as Dictionary<string, System.Object>);
                // Combo flags from this play are only ever set to true on the replaced stage,
                // never cleared.
                if (result.IsPerfectCombo) {
                    stageInfo.fullcombo_flg = true;
                    if (result.NumGoodPerformance == 0) {
                        stageInfo.mastercombo_flg = true;
                    }
                }
                QuestData.questList[quest_id].stageList[stage_id] = stageInfo;
            }
        }
        // A non-empty next_stage entry means a stage has opened. Its status 1 to 4 picks the mode
        // label, and any other value leaves the label empty.
        if (i_json_r.ContainsKey("next_stage") && Utility.changeStringItem(i_json_r["next_stage"]) != string.Empty) {
            Dictionary<string, System.Object> newStage = (i_json_r["next_stage"] as Dictionary<string, System.Object>)["stage"] as Dictionary<string, System.Object>;
            StageInfo setStage = new StageInfo();
            setStage.setStageOne(newStage);
            string stage_mode_text = string.Empty;
            switch (setStage.stage_status) {
                case 1:
                    stage_mode_text = "EASYモード";
                    break;
                case 2:
                    stage_mode_text = "NORMALモード";
                    break;
                case 3:
                    stage_mode_text = "HARDモード";
                    break;
                case 4:
                    stage_mode_text = "EX-HARDモード";
                    break;
            }
            string quest_title = QuestData.questList[quest_id].title_num;
            string band_title = BandData.bandList[band_id].name;
            newInfomation = band_title + " " + quest_title + " " + stage_mode_text + "が追加されました";
            // Forces the quest list refetch after the band list so the new stage appears.
            quest_get_flg = true;
        }
    }

    void makeChallengeItems(List<System.Object> i_challenge)
    {
        challenge_dict = new Dictionary<int, ChallengeInfo>();
        Messages.DebugLog("-----START-----");
        // Only entries holding a master block become challenges; each is marked new_clear after
        // setChallengeOne sets it false.
        foreach (Dictionary<string, System.Object> i_challOne in i_challenge) {
            if (i_challOne.ContainsKey("master")) {
                ChallengeInfo setChall = setChallengeOne(i_challOne["master"] as Dictionary<string, System.Object>);
                setChall.new_clear = true;
                Messages.DebugLog(setChall.item_type.ToString());
                // A quest reward builds a quest-added message and requests the quest list refetch.
                // Other item types get a type-specific prefix, and an unlisted type keeps only the
                // shared suffix.
                if (setChall.item_type == (int)ShopInfo.ITEM_TYPE.QUEST_ITEM) {
                    Dictionary<string, System.Object> quest_mst = i_challOne["quest_master"] as Dictionary<string, System.Object>;
                    setChall.get_message = BandData.bandList[band_id].name + " "
                    + Utility.changeStringItem(quest_mst["quest_name"]) + "が追加されました。\n";
                    quest_get_flg = true;
                } else {
                    string stage_mode_text = string.Empty;
                    switch (setChall.item_type) {
                        case (int)ShopInfo.ITEM_TYPE.NORMAL_ITEM:
                            Dictionary<string, System.Object> item_mst = i_challOne["item_master"] as Dictionary<string, System.Object>;
                            stage_mode_text = Utility.changeStringItem(item_mst["item_name"]) + "が";
                            break;
                        case (int)ShopInfo.ITEM_TYPE.SOUNDOLL:
                            int soundoll_cnt = Utility.changeIntItem((i_challOne["master"] as Dictionary<string, System.Object>)["item_count"]);
                            stage_mode_text = soundoll_cnt.ToString() + "サウンドルが";
                            break;
                        case (int)ShopInfo.ITEM_TYPE.MELODYCAN:
                            int melodycan_cnt = Utility.changeIntItem((i_challOne["master"] as Dictionary<string, System.Object>)["item_count"]);
                            stage_mode_text = "メロディシアンが" + melodycan_cnt.ToString() + "コ";
                            break;
                        case (int)ShopInfo.ITEM_TYPE.HEART:
                            stage_mode_text = "ハートが";
                            break;
                    }
                    setChall.get_message = stage_mode_text + "届きました。\n";
                }
                // Dictionary.Add throws if the server sends the same challenge id twice.
                challenge_dict.Add(setChall.id, setChall);
            }
        }
    }

    /// <summary>
    /// Copies the master fields into a ChallengeInfo that is always marked cleared.
    /// </summary>
    ChallengeInfo setChallengeOne(Dictionary<string, System.Object> i_challenge)
    {
        ChallengeInfo setChall = new ChallengeInfo();
        setChall.id = Utility.changeIntItem(i_challenge["challenge_id"]);
        setChall.stage_id = Utility.changeIntItem(i_challenge["stage_id"]);
        setChall.title = Utility.changeStringItem(i_challenge["title"]);
        setChall.description = Utility.changeStringItem(i_challenge["description"]);
        setChall.type = Utility.changeIntItem(i_challenge["challenge_type"]);
        setChall.need_point = Utility.changeIntItem(i_challenge["challenge_point"]);
        setChall.item_type = Utility.changeIntItem(i_challenge["item_type"]);
        setChall.clear_flg = true;
        setChall.new_clear = false;
        return setChall;
    }

    //	エフェクトを並べるたち
    void makeEffects()
    {
        makeResultEffects();
    }

    //	リザルトエフェクト（現状１ルーチンだけど後から増やせるようにしておく）
    void makeResultEffects()
    {
        // Keeps onPushNext inert until the effect calls endResultEffects.
        btnStatus = STATE_RESULT_EFFECT;
        // Creates the effect prefab under this object and gives it the stage, result, gifts and
        // soundoll gained, which successUpdate must already have filled.
        InstantiateObjects("Prefabs/6_ResultItems/", "60_ResultEffect", gameObject);
        transform.FindChild("60_ResultEffect").GetComponent<result_MakeEffects>().DisplayResult(end_stage, result);
        transform.FindChild("60_ResultEffect").GetComponent<result_MakeEffects>().setGiftInfo(gift_items);
        transform.FindChild("60_ResultEffect").GetComponent<result_MakeEffects>().setSoundoll(get_soundoll);
    }

    // リザルトエフェクトの終了
    public void endResultEffects()
    {
        // Unlocks the next button.
        btnStatus = STATE_PUSH_INFO;
    }

    // 次のボタンを押した時の処理
    public void onPushNext()
    {
        // Presses outside STATE_PUSH_INFO are ignored, so the next button does nothing while
        // requests or effects are still running.
        switch (btnStatus) {
            case STATE_PUSH_INFO:
                check_PushModals();
                break;
        }
    }

    // ボタンを押した時に出るモーダルの確認
    void check_PushModals()
    {
        // A loss shows the loser modal under the parent. A cleared, non-tutorial play shows the
        // store modal for the stage's music when the ITS preference is 0 and
        // UserData.itunes_set_flg is set. Otherwise it goes straight to the challenge modal.
        if (!result.StageCleared) {
            InstantiateObjects("Prefabs/6_ResultItems/", "62_LoserModal",
                transform.parent.gameObject);
            transform.parent.FindChild("62_LoserModal").GetComponent<result_LoserModal>().setActive(gameObject);
        } else if (PlayerPrefs.GetInt("ITS", 0) == 0
                   && result.StageCleared
                   && UserData.itunes_set_flg
                   && !tutorial_flg
        ) {
            InstantiateObjects("Prefabs/6_ResultItems/", "61_iTunesModal",
                transform.parent.gameObject);
            transform.parent.FindChild("61_iTunesModal").GetComponent<result_iTunesModal>()
                .setActive(MusicData.musicList[SelectStageData.stage.music_id], gameObject);
        } else {
            callChallengeModal();
        }
    }

    public void end_iTunesModal()
    {
        callChallengeModal();
    }

    /// <summary>
    /// false continues to the challenge modal, true leaves for the main menu.
    /// </summary>
    public void end_LoserModal(bool i_move_flg)          // 負け演出の後の処理
    {
        if (!i_move_flg) {
            callChallengeModal();
        } else {
            BackMainMenu();
        }
    }

    void callChallengeModal()
    {
        // The modal gets the cleared challenges and the new-stage notice, and endChallengeDisp
        // follows.
        InstantiateObjects("Prefabs/6_ResultItems/", "ChallengeModal",
            gameObject);
        transform.FindChild("ChallengeModal").GetComponent<result_Controller_ChallengeModal>().
            setActive(null, challenge_dict, newInfomation, gameObject);
    }

    public void endChallengeDisp()
    {
        endInformation();
    }

    void endInformation()
    {
        // The extra step only runs for a cleared play that is either the first clear or inside the
        // tutorial; everything else goes back to the menu.
        if (first_clear_flg || tutorial_flg) {
            if (result.StageCleared) {
                setEvent();
                return;
            }
        }
        btnStatus = STATE_ALL_END;
        BackMainMenu();
    }

    public void BackMainMenu()
    {
        // When data_restart_flg is set, clearing the user id makes the menu start from fresh user
        // data.
        if (data_restart_flg) {
            Messages.DebugLog("============DATA_RESTART_ON============");
            UserData.id = 0;
        }
        btnStatus = STATE_ALL_END;
        // 環境への受け渡しをクリアしておく
        OtoGameLauncher.Instance.StageResult = null;
        OtoGameLauncher.Instance.StageResult = null;
        // Loads the menu scene asynchronously; this object stays until the new scene replaces it.
        Application.LoadLevelAsync("Scene_MainMenu");
    }

    public override void recvOK_Message()
    {
        // A success message during STATE_UPDATE_CLEARS is handed to recvOK_Message_Handling.
        switch (btnStatus) {
            case STATE_PUSH_INFO:
                break;
            case STATE_UPDATE_CLEARS:
                recvOK_Message_Handling();
                break;
        }
    }

    public override void recvNG_Message()
    {
        // Failures go to the retry check except during STATE_FACEBOOK, which returns to the menu.
        switch (btnStatus) {
            case STATE_UPDATE_CLEARS:
                recvNG_Message_Handling();
                break;
            case STATE_FACEBOOK:
                BackMainMenu();
                break;
            default:
                recvNG_Message_Handling();
                break;
        }
    }

    public void setRetry()
    {
        Messages.DebugLog("setRetry");
        callSkillBooster();
    }

    /// <summary>
    /// Opens the booster modal under the Anchor object for the same stage and band, so a retry goes
    /// through stage setup again.
    /// </summary>
    void callSkillBooster()
    {
        InstantiateObjects("Prefabs/9_Booster/", "9_SkillBooster_Modal",
            GameObject.Find("Anchor"));
        GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().
            setActive(SelectStageData.stage, SelectStageData.band_id, gameObject);
        GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().onModal_Appear();
    }

    /// イベント番組と告知のセット
    void setEvent()
    {
        // Only when checkMovieStart is false does EndMovieEvent run.
        if (checkMovieStart()) {
            //　ムービー再生へ
        } else {
            EndMovieEvent();
            //ムービー再生をしない
        }
    }

    bool checkMovieStart()
    {
        if (SelectStageData.stage.stage_type == StageInfoBase.STAGE_TYPE.EVENT) {
            return false;
        }
        if (!result.StageCleared) {
            return false;
        }

        return false;
    }

    public void EndMovieEvent()
    {
        // Finishing the tutorial clears the selection, stores the TUTORIAL preference as 999 and
        // saves it, sends an event, then returns to the menu.
        if (tutorial_flg) {
            SelectStageData.reset_SelectData();
            PlayerPrefs.SetInt("TUTORIAL", 999);
            PlayerPrefs.Save();

	        Messages.DebugLog("============PARTY_TRACK_TUTORIAK_SEND===========");
			Partytrack.sendEvent(15960);
			if (Utility.checkFacebookLogin()) {
				BackMainMenu();
			} else {
				BackMainMenu();
			}
        } else {
            BackMainMenu();
        }
    }

    private void recvOK_Message_Handling()
    {

    }

    private void recvNG_Message_Handling()
    {
        Messages.DebugLog("recvNg_Handring");
        // Passes STATE_OFFSET and 2f to the base class retry check.
        checkReTry(STATE_OFFSET, 2f);
    }

    // リトライ終了時の挙動
    public override void recvNG_RetryCheck()
    {
        // The first call asks whether to retry, with OK going to recvOK_RetryCheck and cancel to
        // the base handler. Once ReCheck_Rety is set, later calls go straight to end_Retry.
        if (!ReCheck_Rety) {
            var ReConect_Message = "通信を終了するとクエストで獲得した報酬は失われてしまいます。\n"
                                   + "リトライしますか？";

            GameObject messageModal = InstantiateObjects("Prefabs/C_CommonItems/", "C10_Panel_Modal", GameObject.Find("Anchor"));
            messageModal.GetComponent<message_Controller>().setActive(
                message_Controller.MODAL_TYPE.MODAL_OKCANCEL, string.Empty,
                string.Empty,
                ReConect_Message,
                new Action(recvOK_RetryCheck),
                new Action(base.recvNG_RetryCheck),
                string.Empty,
                false);
            ReCheck_Rety = true;
        } else {
            end_Retry();
        }
    }

    // 取得したギフトの情報を保存する
    private void saveGiftInfo(int i_stage_id, ItemInfo[] i_items)
    {
        //読み込み
        List<int> saveItemIds = ReadGetStageItems(i_stage_id);
        Messages.DebugLog("----SAVE ITEM----");
        // An id is appended only if it is not already listed, and this also holds for a repeat
        // within the same batch. Example: stored 5 and 7 plus gifts 7 and 9 give 5, 7, 9.
        foreach (ItemInfo iItem in i_items) {
            bool write_flg = true;
            foreach (int check_id in saveItemIds) {
                if (check_id == iItem.id) {
                    write_flg = false;
                }
                Messages.DebugLog(check_id + ":" + iItem.id + ":" + write_flg);
            }
            if (write_flg) {
                saveItemIds.Add(iItem.id);
            }
        }
        List<string> writeItemIds = new List<string>();
        foreach (int mem_data in saveItemIds) {
            writeItemIds.Add(mem_data.ToString());
        }
        // One id per line under the temporary cache's StageItem folder, file named getList plus
        // the stage id; nothing is written when the list is empty.
        if (writeItemIds.Count > 0) {
            if (!Directory.Exists(Application.temporaryCachePath + "/StageItem")) {
                Directory.CreateDirectory(Application.temporaryCachePath + "/StageItem");
            }
            File.WriteAllLines(Application.temporaryCachePath + "/StageItem/getList" + i_stage_id,
                writeItemIds.ToArray());
        }
    }

    // 取得済みアイテムを読み込む
    private List<int> ReadGetStageItems(int i_stage_id)
    {
        List<int> end_memory = new List<int>();
        // A missing file gives an empty list; a line that is not an integer makes int.Parse throw.
        if (File.Exists(Application.temporaryCachePath + "/StageItem/getList" + i_stage_id)) {
            string[] readText = new string[] { };

            readText = File.ReadAllLines(
                Application.temporaryCachePath + "/StageItem/getList" + i_stage_id, Encoding.GetEncoding("utf-8"));
            Messages.DebugLog("----READ ITEM----");
            for (int i = 0; i < readText.Length; i++) {
                Messages.DebugLog("item:" + readText[i]);
                end_memory.Add(int.Parse(readText[i]));
            }
        }

        return end_memory;
    }

    public void onPushLog()
    {
        // Shows the collected debug log text in a large modal with no callbacks.
        GameObject ErrMessage = InstantiateObjects("Prefabs/C_CommonItems/", "C10_Panel_Modal", gameObject);
        ErrMessage.GetComponent<message_Controller> ().setActive (
            message_Controller.MODAL_TYPE.MODAL_BIG, // Modalの種類
            Messages.GetDebugMsg(),
            null, // true用のメソッド　変数も入れない
            null, // false用のメソッド　変数も入れない
            string.Empty,
            false);
    }
}
