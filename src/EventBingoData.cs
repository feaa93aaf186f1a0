/*
 * Keeps the player's bingo event state from server responses. SetBingoCard loads the current card
 * and the card count, and SetBingoIconInfo loads the piece counts and the badge flag.
 * UpdatePiecesStatus and UpdateLineStatus then change the loaded card on the client side, so they
 * need a card to be set first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventBingoData {
	public EventBingoData()	{
	}

	// 受信データからビンゴカードを取得し、insertする
	public void SetBingoCard(Dictionary<string, object> in_data) {

		Dictionary<string, object> bingoCardInfo = new Dictionary<string, object>();

		// Without bingo_card_info nothing changes; with it, the old card is dropped even when no
		// new bingo_card follows, which leaves bingoCard null.
		if (Utility.CheckAndGetDictinaryData(in_data, "bingo_card_info", out bingoCardInfo, false)) {
			// insert前に上書きする
			bingoCard = null;
			Dictionary<string, object> nowBingoCard = new Dictionary<string, object>();
			if (Utility.CheckAndGetDictinaryData(bingoCardInfo, "bingo_card", out nowBingoCard, false)) {
				bingoCard = new EventBingoCard(nowBingoCard);
			}

			// レスポンスで持ったビンゴカードの数
			countBingoCard = Utility.changeIntItem(bingoCardInfo, "bingo_card_count", 0);
		}
	}

	public void SetBingoIconInfo(Dictionary<string, object> in_data) {

		Dictionary<string, object> bingoInfo = new Dictionary<string, object>();

		// When bingo_info is absent, the counts keep their old values and isNoBingoEvent is set;
		// nothing in this class sets it back to false.
		if (Utility.CheckAndGetDictinaryData(in_data, "bingo_info", out bingoInfo, false)) {

			pieceCount = Utility.changeIntItem(bingoInfo, "piece_count", 0);
			pieceMaxCount = Utility.changeIntItem(bingoInfo, "piece_max_count", 0);
			// Any non-zero is_badge, not just 1, turns the badge on.
			isBadge = !(Utility.changeIntItem(bingoInfo, "is_badge", 0) == 0);

		} else {
			// ビンゴカードを持っていないを表す
			isNoBingoEvent = true;
		}
	}

	// 保持するbingoDataのうちbingoCardだけ上書き
	public void UpdateBingoCardOverWrite(EventBingoData in_bingoData){

		// Copies only the card and the count from the other instance; piece counts, the badge and
		// the flags stay as they are.
		bingoCard = in_bingoData.bingoCard != null ? in_bingoData.bingoCard : null;
		countBingoCard = in_bingoData.countBingoCard != 0 ? in_bingoData.countBingoCard : 0;

		return;
	}

	// ビンゴカードを持ってるかどうか判定
	public bool CheckExistBingoCard() {
		return !(bingoCard == null);
	}

	// ピースの状態をクライアント側から変更する(ビンゴマス押下時)
	public void UpdatePiecesStatus(EventBingoPiece in_targetPiece, EventBingoPiece.STATUS in_updateStatus) {

		// bingoCard is dereferenced without a null check, so CheckExistBingoCard must be true;
		// pieces whose pieceIdNo is not in dicPiece are ignored.
		if (bingoCard.dicPiece.ContainsKey(in_targetPiece.pieceIdNo)) {
			bingoCard.dicPiece[in_targetPiece.pieceIdNo].status = in_updateStatus;
		}

		return;
	}

	// ラインの状態をクライアント側から変更する(ビンゴ演出が始まる直前)
	public void UpdateLineStatus(EventBingoCard.LINE_ID in_lineId, EventBingoCard.LINE_STATUS in_updateStatus) {
		// Line IDs absent from lineList are ignored rather than added.
		if (bingoCard.lineList.ContainsKey(in_lineId)) {
			bingoCard.lineList[in_lineId] = in_updateStatus;
		}

		return;
	}

	#region public valuable

	public EventBingoCard bingoCard; // 持ってるビンゴカードの情報を保持する。
	public EventBingoSelect selectBingo; // 選択したビンゴピースのデータ
	public bool isNoBingoEvent; // ビンゴカードを持っていないかどうか。
	public int pieceCount; // ビンゴマス成立数
	public int pieceMaxCount; // ビンゴマス最大数
	public bool isBadge; // バッジ表示するかどうか。
	public int countBingoCard; // 持っているビンゴカード数

	#endregion
}
