/*
 * Fills the reward list screen for one sheet. The complete reward, key 0 of lineRewardList, is
 * shown as a bromide card when its type is bromide. One row is then added per piece reward and per
 * other line reward, each marked cleared or not from the sheet's state.
 */
using System.Collections.Generic;
using UnityEngine;

public class BingoReward : common_Controller
{
	public Transform t_RewardParent;
	
	private BingoSheetInfo rewardSheet;
	
	public BromideMakeCardOne completeBromide;
	
	public UILabel compRewardNameLabel;
	public UILabel compRewardCountLabel;
	
	public UILabel rewardNameLabel;
	
	private CardInfo compCardInfo;
	
	public void SetActive(BingoSheetInfo bingoSheet)
	{
		Messages.DebugLog("BingoReward");
		this.rewardSheet = bingoSheet;
		
		this.rewardNameLabel.text = "シート" + this.rewardSheet.sheet_id + "報酬";
		
		if(rewardSheet.sheetReward.lineRewardList.ContainsKey(0))
		{	
			Messages.DebugLog("complete Reward found");
			
			BingoLineRewardInfo compReward = this.rewardSheet.sheetReward.lineRewardList[0];
			
			// In the bromide branch no rows are built here; setImageEnd is the only other caller
			// of CreateRewardItem, and completeBromide receives this gameObject.
			if(compReward.item_type == (int)COMMON_CONST.BINGO.REWARDITEM_TYPE.BROMIDE)
			{
				Messages.DebugLog("complete Reward item_type = BROMIDE");
				this.compCardInfo = compReward.bromide;
				
				this.compRewardNameLabel.text = this.compCardInfo.name;
				this.compRewardCountLabel.text = "x" + compReward.item_count;
				
				completeBromide.setActive(this.compCardInfo, 0, gameObject);
			}
			else
			{
				this.CreateRewardItem();
			}
		}
		else
		{
			Messages.DebugLog("complete Reward not found");
			
			this.CreateRewardItem();
		}
		
		
	}
	
	private void setImageEnd()
	{
		Messages.DebugLog("setImageEnd");
		
		this.CreateRewardItem();
	}
	
	private void CreateRewardItem()
	{
		int rewardIndex = 0;
		
		// rewardIndex runs on across both loops, so line rows follow the piece rows; with nine
		// piece rewards the first line row gets index 9.
		foreach (KeyValuePair<int, BingoPieceRewardInfo> pr in this.rewardSheet.sheetReward.pieceRewardList)
		{
			bool isClear = this.rewardSheet.pieceList[pr.Key].opened;
			
			GameObject rewardItem = this.InstantiateObjects("Prefabs/12_BingoITems/", "BingoRewardItem", this.t_RewardParent.gameObject);
			
			CreateRewardItem crr = rewardItem.GetComponent<CreateRewardItem>();
			crr.CreatePieceRewardItem(rewardIndex, pr.Value, isClear);
			rewardIndex ++;
		}
		
		foreach (KeyValuePair<int, BingoLineRewardInfo> lr in this.rewardSheet.sheetReward.lineRewardList)
		{
			// Key 0 is skipped because the complete reward is shown separately, and a line counts
			// as cleared here only when its status is 2.
			if(lr.Key == 0) continue;
			
			bool isClear = this.rewardSheet.lineStatus[lr.Key] == 2;
			
			GameObject rewardItem = this.InstantiateObjects("Prefabs/12_BingoITems/", "BingoRewardItem", this.t_RewardParent.gameObject);
			
			CreateRewardItem crr = rewardItem.GetComponent<CreateRewardItem>();
			crr.CreateLineRewardItem(rewardIndex, lr.Value, isClear);
			rewardIndex ++;
		}
		
		UIGrid rewardGrid = this.t_RewardParent.GetComponent<UIGrid>();
		// The grid is repositioned once, after every row exists.
		rewardGrid.Reposition();
	}
}
