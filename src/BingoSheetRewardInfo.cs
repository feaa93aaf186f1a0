using System.Collections.Generic;

/// <summary>
/// The rewards of a bingo sheet: of each piece by its number ("piece_reward_list") and of each
/// line by its id ("line_reward_list"; line 0 is the whole sheet).
/// </summary>
public class BingoSheetRewardInfo
{
	public Dictionary<int, BingoPieceRewardInfo> pieceRewardList = new Dictionary<int, BingoPieceRewardInfo>();
	public Dictionary<int, BingoLineRewardInfo> lineRewardList = new Dictionary<int, BingoLineRewardInfo>();

	public BingoSheetRewardInfo(Dictionary<string, object> in_data)
	{
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "piece_reward_list", out list))
		{
			foreach (Dictionary<string, object> reward in list)
			{
				BingoPieceRewardInfo pieceReward = new BingoPieceRewardInfo(reward);
				pieceRewardList[pieceReward.piece_id] = pieceReward;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "line_reward_list", out list))
		{
			foreach (Dictionary<string, object> reward in list)
			{
				BingoLineRewardInfo lineReward = new BingoLineRewardInfo(reward);
				lineRewardList[lineReward.line_id] = lineReward;
			}
		}
	}
}
