/*
 * Holds one piece of an event panel sheet parsed from a server dictionary: its IDs, play and clear
 * settings, texts and per-user progress, plus its stage and reward item on first load. As with the
 * sheet, SetInfo with isUpdate true refreshes scalar values and user_data but keeps stageInfo and
 * itemInfo. GetActionType and GetRankingType turn stored integers into enums with a fallback, and
 * IsUseRoulette builds on GetActionType.
 */
using System.Collections.Generic;

/// <summary>
/// イベントパネル小節情報
/// </summary>
public class EventPanelPieceData
{
    /// <summary>
    /// プレイ判定種別種別
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// These members carry the implicit values 0, 1 and 2, which GetActionType matches against
        /// action_type.
        /// </summary>
        NORMAL,
        ROULETTE1,  // 獲得ステージルーレット
        ROULETTE2   // 難易度ルーレット
    };


    public int panel_sheet_id  { get; protected set; }
    public int panel_piece_id  { get; protected set; }
    public int clear_state     { get; protected set; }
    public int play_type       { get; protected set; }
    /// <summary>
    /// Filled from the "panel_piece_stage_type" key and kept as a raw int; GetActionType gives the
    /// enum form.
    /// </summary>
    public int action_type     { get; protected set; }
    public int clear_type      { get; protected set; }
    public int clear_score     { get; protected set; }
    public string piece_text   { get; protected set; }
    public string mission_text { get; protected set; }
    /// <summary>
    /// Read from user_data together with clear_state, so both are refreshed on updates.
    /// </summary>
    public int target_clear_count { get; protected set; }
    public int ranking_type    { get; protected set; }

    public ReleaseEventStageInfo stageInfo { get; protected set; }
    public ItemData itemInfo { get; protected set; }

    public EventPanelPieceData() {}

    public EventPanelPieceData(Dictionary<string, object> in_data)
    {
        SetInfo(in_data);
    }

    public void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false)
    {
        if (in_data != null)
        {
            panel_sheet_id = Utility.changeIntItem(in_data, "event_panel_sheet_id", panel_sheet_id);
            panel_piece_id = Utility.changeIntItem(in_data, "event_panel_piece_id", panel_piece_id);
            play_type      = Utility.changeIntItem(in_data, "panel_piece_play_type", play_type);
            action_type    = Utility.changeIntItem(in_data, "panel_piece_stage_type", action_type);
            clear_type     = Utility.changeIntItem(in_data, "panel_piece_clear_type", clear_type);

            clear_score    = Utility.changeIntItem(in_data, "clear_score", clear_score);
            ranking_type   = Utility.changeIntItem(in_data, "clear_score_unit", ranking_type);

            piece_text     = Utility.changeStringItem(in_data, "piece_text", piece_text);
            mission_text   = Utility.changeStringItem(in_data, "mission_text", mission_text);

            // キー "user_data" がある場合
            if (in_data.ContainsKey("user_data"))
            {
                Dictionary<string, object> dict = in_data["user_data"] as Dictionary<string, object>;

                if (dict != null)
                {
                    clear_state = Utility.changeIntItem(dict, "status", clear_state);
                    target_clear_count = Utility.changeIntItem(dict, "target_clear_count", target_clear_count);
                }
            }

            // 更新時は除外
            if (isUpdate == false)
            {
                // A fresh ReleaseEventStageInfo is created on every first load, so stageInfo is
                // non-null even when stage_info is absent.
                stageInfo = new ReleaseEventStageInfo();

                // The type check is exact, so a value of any other type, including a derived
                // dictionary type, leaves stageInfo empty.
                if (in_data.ContainsKey("stage_info") && 
                    in_data["stage_info"].GetType() == typeof(Dictionary<string, object>))
                {
                    stageInfo.setStageOne(in_data["stage_info"] as Dictionary<string, object>);
                }

                itemInfo = new ItemData();

                if (in_data.ContainsKey("gift"))
                {
                    Dictionary<string, object> dict = in_data["gift"] as Dictionary<string, object>;
                    if (dict != null)
                    {
                        foreach (KeyValuePair<string, object> node in dict)
                        {
                            // Each gift entry is passed to the same ItemData in turn.
                            itemInfo.SetInfo(node.Value as Dictionary<string, object>);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// パネル小節にルーレットを使用しているか
    /// </summary>
    public bool IsUseRoulette()
    {
        // Example: action_type 2 maps to ROULETTE2 and returns true, while an undefined 5 falls
        // back to NORMAL and returns false.
        ActionType type = GetActionType();
        bool ret = false;
        ret |= (type == ActionType.ROULETTE1);
        ret |= (type == ActionType.ROULETTE2);
        return ret;
    }

    /// <summary>
    /// プレイステージ判定種別取得
    /// </summary>
    public ActionType GetActionType()
    {
        ActionType ret = ActionType.NORMAL;

        // Values not defined in ActionType, such as a negative number, fall back to NORMAL.
        if (System.Enum.IsDefined(typeof(ActionType), action_type))
        {
            ret = (ActionType)action_type;
        }

        return ret;
    }

    /// <summary>
    /// ランキング種別取得
    /// </summary>
    public CreateTourRankButton.RankingType GetRankingType()
    {
        // Uses the same rule as the sheet: values not defined in RankingType become SCORE.
        CreateTourRankButton.RankingType ret = CreateTourRankButton.RankingType.SCORE;

        if (System.Enum.IsDefined(typeof(CreateTourRankButton.RankingType), ranking_type))
        {
            ret = (CreateTourRankButton.RankingType)ranking_type;
        }

        return ret;
    }

    /// <summary>
    /// クリア演出終了通知
    /// </summary>
    public void SetClearEffectFinish()
    {
        // Raises clear_state by one. The owning sheet's piece_clear_count reflects this only after
        // that sheet's next SetInfo call.
        ++clear_state;
    }
}
