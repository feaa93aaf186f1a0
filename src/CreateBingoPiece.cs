using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A piece of the bingo sheet: its mission (shut) or its reward (open); a tap on a shut piece
/// shows its mission. StartAnimation opens a piece that has just been cleared.
/// </summary>
public class CreateBingoPiece : common_Controller
{
	public const float OPEN_TIME = 0.8f;

	public UILabel labelMission;
	public ItemIcon rewardIcon;
	public GameObject objectShut;
	public UIButton button;

	BingoPieceInfo pieceInfo;
	BingoPieceRewardInfo pieceReward;
	Action<int, int, BingoPieceRewardInfo> onPushPiece;

	public void SetActive(BingoPieceInfo in_pieceInfo, BingoPieceRewardInfo in_pieceReward, Action<int, int, BingoPieceRewardInfo> in_onPushPiece)
	{
		pieceInfo = in_pieceInfo;
		pieceReward = in_pieceReward;
		onPushPiece = in_onPushPiece;
		gameObject.name = "BingoPiece_" + pieceInfo.pieceIndex;
		labelMission.text = pieceInfo.mission_text;
		rewardIcon.SetActive(pieceReward.gift_item_type, pieceReward.gift_item_id, pieceReward.gift_item_count, pieceReward.gift_item_name);
		objectShut.SetActive(!pieceInfo.opened);
	}

	/// <summary>
	/// Opens the piece: the reward's name goes to in_setText, then in_next is told.
	/// </summary>
	public void StartAnimation(Action<string> in_setText, Action in_next)
	{
		StartCoroutine(OpenPiece(in_setText, in_next));
	}

	IEnumerator OpenPiece(Action<string> in_setText, Action in_next)
	{
		yield return new WaitForSeconds(OPEN_TIME);
		objectShut.SetActive(false);
		in_setText(pieceReward.gift_item_name);
		in_next();
	}

	public void SetButtonScaleEnabled(bool in_enabled)
	{
		button.isEnabled = in_enabled;
	}

	void OnPushPiece()
	{
		onPushPiece(pieceInfo.pieceIndex, pieceInfo.scene_id, pieceReward);
	}
}
