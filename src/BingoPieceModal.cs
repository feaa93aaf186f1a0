using UnityEngine;

/// <summary>
/// The mission of a shut bingo piece: its reward, and a button to the panel the mission is played
/// on.
/// </summary>
public class BingoPieceModal : common_Controller
{
	public ItemIcon rewardIcon;
	public UILabel labelRewardName;

	int sceneIndex;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(int in_sceneIndex, BingoPieceRewardInfo in_pieceReward)
	{
		sceneIndex = in_sceneIndex;
		rewardIcon.SetActive(in_pieceReward.gift_item_type, in_pieceReward.gift_item_id, in_pieceReward.gift_item_count, in_pieceReward.gift_item_name);
		labelRewardName.text = in_pieceReward.gift_item_name + " x" + in_pieceReward.gift_item_count;
		onModal_Appear();
	}

	void OnPushMove()
	{
		onModal_Hide();
		ObjectManager.Instance.BingoRoot.SceneChange(sceneIndex);
	}

	void OnPushClose()
	{
		onModal_Hide();
	}
}
