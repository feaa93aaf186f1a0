using System.Collections.Generic;

/// <summary>
/// An event's bingo card ("bingo_card"): its squares by number ("piece_list") and the state of
/// each line ("line_list"), in the server's codes.
/// </summary>
public class EventBingoCard
{
	public enum LINE_ID
	{
	}

	public enum LINE_STATUS
	{
	}

	public Dictionary<int, EventBingoPiece> dicPiece = new Dictionary<int, EventBingoPiece>();
	public Dictionary<LINE_ID, LINE_STATUS> lineList = new Dictionary<LINE_ID, LINE_STATUS>();

	public EventBingoCard(Dictionary<string, object> in_data)
	{
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "piece_list", out list))
		{
			foreach (Dictionary<string, object> piece in list)
			{
				EventBingoPiece bingoPiece = new EventBingoPiece(piece);
				dicPiece[bingoPiece.pieceIdNo] = bingoPiece;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "line_list", out list))
		{
			foreach (Dictionary<string, object> line in list)
			{
				lineList[(LINE_ID)Utility.changeIntItem(line, "line_id")] = (LINE_STATUS)Utility.changeIntItem(line, "status");
			}
		}
	}
}
