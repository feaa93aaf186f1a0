using System.Collections.Generic;

/// <summary>
/// The user's mission bingo sheet (bingo/getUserBingoDataOne's "sheet"): its nine pieces by number
/// ("piece_list"), the state of its lines by line id ("line_list": 0 not made, 1 just made, 2 made)
/// and its rewards.
/// </summary>
public class BingoSheetInfo
{
	public int sheet_id;
	public Dictionary<int, BingoPieceInfo> pieceList = new Dictionary<int, BingoPieceInfo>();
	public Dictionary<int, int> lineStatus = new Dictionary<int, int>();
	public BingoSheetRewardInfo sheetReward;

	public BingoSheetInfo(Dictionary<string, object> in_data)
	{
		sheet_id = Utility.changeIntItem(in_data, "sheet_id");
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "piece_list", out list))
		{
			foreach (Dictionary<string, object> piece in list)
			{
				BingoPieceInfo pieceInfo = new BingoPieceInfo(piece);
				pieceList[pieceInfo.pieceIndex] = pieceInfo;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "line_list", out list))
		{
			foreach (Dictionary<string, object> line in list)
			{
				lineStatus[Utility.changeIntItem(line, "line_id")] = Utility.changeIntItem(line, "status");
			}
		}
		sheetReward = new BingoSheetRewardInfo(in_data);
	}

	/// <summary>
	/// Every piece is open.
	/// </summary>
	public bool IsSheetComplete()
	{
		foreach (BingoPieceInfo piece in pieceList.Values)
		{
			if (!piece.opened && !piece.newOpened) return false;
		}
		return pieceList.Count > 0;
	}
}
