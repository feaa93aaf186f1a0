/*
 * Holds one event panel sheet built from a server dictionary, along with its pieces keyed by piece
 * ID. SetInfo runs in two modes. On the first load (isUpdate false) it builds the reward item and
 * adds a new EventPanelPieceData for each listed piece. Later calls with isUpdate true only
 * refresh values on pieces that already exist. In both modes the piece total and cleared-piece
 * count are then rebuilt from pieceList. GetRankingType maps the raw ranking number onto
 * CreateTourRankButton.RankingType, and SetClearEffectFinish advances clear_state.
 */
using System.Collections.Generic;

/// <summary>
/// イベントパネル情報
/// </summary>
public class EventPanelData
{
    /// <summary>
    /// Read from the "sheet_no" key, not from the sheet's position in any list.
    /// </summary>
    public int index { get; protected set; }
    public int panel_sheet_id { get; protected set; }
    public int clear_state    { get; protected set; }
    public int column_count   { get; protected set; }
    public int row_count      { get; protected set; }
    public int ranking_type   { get; protected set; }
    public int sheet_type     { get; protected set; }
    public ItemData itemInfo  { get; protected set; }
    /// <summary>
    /// piece_count and piece_clear_count are derived at the end of every SetInfo call with non-null
    /// input and are never read from server data.
    /// </summary>
    public int piece_count       { get; protected set; }
    public int piece_clear_count { get; protected set; }

    // キー:小節ID, 値:小節データ
    public Dictionary<int, EventPanelPieceData> pieceList { get; protected set; }

    public EventPanelData() {}

    public EventPanelData(Dictionary<string, object> in_data) 
    {
        SetInfo(in_data);
    }

    /// <summary>
    /// Each scalar read passes the field's current value as the fallback argument, so the same
    /// object can be refreshed from a partial dictionary. A null in_data leaves every field,
    /// including the counts, untouched.
    /// </summary>
    public void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false)
    {
        if (in_data != null)
        {
            index          = Utility.changeIntItem(in_data, "sheet_no", index);
            panel_sheet_id = Utility.changeIntItem(in_data, "event_panel_sheet_id", panel_sheet_id);

            column_count = Utility.changeIntItem(in_data, "column_num", column_count);
            row_count    = Utility.changeIntItem(in_data, "row_num", row_count);
            sheet_type   = Utility.changeIntItem(in_data, "sheet_type", sheet_type);

            ranking_type = Utility.changeIntItem(in_data, "clear_score_unit", ranking_type);

            // キー "user_data" がある場合
            if (in_data.ContainsKey("user_data"))
            {
                // A user_data value that isn't a Dictionary<string, object> is ignored, and
                // clear_state keeps its previous value.
                Dictionary<string, object> dict = in_data["user_data"] as Dictionary<string, object>;
                if (dict != null)
                {
                    clear_state = Utility.changeIntItem(dict, "status", clear_state);
                }
            }


            // キー "gift" がある場合
            if (isUpdate == false)
            {
                // Only the first load replaces itemInfo; an update keeps the existing reward even
                // when the dictionary carries a gift key. Every entry under gift is passed to the
                // same ItemData in turn.
                itemInfo = new ItemData();

                if (in_data.ContainsKey("gift"))
                {
                    Dictionary<string, object> dict = in_data["gift"] as Dictionary<string, object>;
                    if (dict != null)
                    {
                        foreach(KeyValuePair<string, object> node in dict)
                        {
                            itemInfo.SetInfo( node.Value as Dictionary<string, object> );
                        }
                    }
                }
            }

            // Created on demand, so an update with no piece list still leaves a non-null
            // dictionary for the count step.
            if (pieceList == null)
            {
                pieceList = new Dictionary<int, EventPanelPieceData>();
            }

            // キー: "event_panel_piece_list" がある場合
            if (in_data.ContainsKey("event_panel_piece_list"))
            {
                Dictionary<string, object> dict = in_data["event_panel_piece_list"] as Dictionary<string, object>;
                if (dict != null)
                {
                    // 更新: 値のみ変更
                    if (isUpdate)
                    {
                        foreach (KeyValuePair<string, object> node in dict)
                        {
                            // Piece IDs arrive as string keys; int.Parse throws a FormatException
                            // if one is not numeric.
                            int pieceId = int.Parse(node.Key);

                            Dictionary<string, object> pieceDict = node.Value as Dictionary<string, object>;

                            // Update mode skips IDs not already in pieceList, so an update can
                            // change existing pieces but never add new ones.
                            if (pieceList.ContainsKey(pieceId))
                            {
                                EventPanelPieceData pieceData = pieceList[pieceId];
                                pieceData.SetInfo(pieceDict, true);
                            }
                        }
                    }
                    // 新規
                    else
                    {
                        foreach (KeyValuePair<string, object> node in dict)
                        {
                            int pieceId = int.Parse(node.Key);

                            Dictionary<string, object> pieceDict = node.Value as Dictionary<string, object>;

                            EventPanelPieceData pieceData = new EventPanelPieceData(pieceDict);
                            // Dictionary.Add throws an ArgumentException if pieceList already
                            // holds this pieceId.
                            pieceList.Add(pieceId, pieceData);
                        }
                    }
                }
            }

            // カウント確認
            piece_count = piece_clear_count = 0;

            if (pieceList != null)
            {
                // Counts are rebuilt from zero on every call. Example: pieces with clear_state 0,
                // 1 and 2 give piece_count 3 and piece_clear_count 2.
                piece_count = pieceList.Count;

                foreach (var node in pieceList)
                {
                    if (node.Value.clear_state > 0)
                    {
                        ++piece_clear_count;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ランキング種別取得
    /// </summary>
    public CreateTourRankButton.RankingType GetRankingType()
    {
        // Any ranking_type not defined in RankingType falls back to SCORE; a defined value is cast
        // directly.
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
        // Raises clear_state by one (1 becomes 2, for example) and leaves the piece counts as they
        // were.
        ++clear_state;
    }
}
