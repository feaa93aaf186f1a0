/*
 * Shows the panel mission result of a ResultEventInfo. It finds the piece matching
 * SelectStageData.panelPieceId and shows its clear or failed state, mission text and reward icon.
 * It also shows either the remaining amount toward the mission or a completed message, and how
 * many pieces of the panel are cleared. A coroutine then centers the two count tables horizontally
 * and sets isDisplayFinished after a further second. Without panel data or a matching piece, the
 * labels are left as they are, but the coroutine still runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultDispPanelEventEveryone : common_Controller {

	public const string PREFAB_NAME = "ResultItem_PanelEventEveryone";

	public GameObject objectMissionClear;
	public GameObject objectMissionFailed;
	public ItemIcon itemIcon;
	public UILabel labelMissionText;
	public UILabel labelMissionClearCountTitle;
	public UILabel labelMissionClearCountUnit;
	public UILabel labelMissionClearCount;
	public UITable tableMissionClearCount;
	public UILabel labelPanelClearCount;
	public UITable tablePanelClearCount;

	[HideInInspector]
	public bool isDisplayFinished;

	private ResultEventInfo resultInfo;

	private EventPanelPieceData selectPiece;

	public void SetActive(ResultInfo in_resultInfo) {
		
		resultInfo = in_resultInfo as ResultEventInfo;
		
		if(resultInfo != null && resultInfo.panelInfo != null && resultInfo.panelInfo.pieceList != null) {

			//Select Panel
			selectPiece = null;
			foreach(KeyValuePair<int, EventPanelPieceData> tmpData in resultInfo.panelInfo.pieceList) {
				if(tmpData.Key == SelectStageData.panelPieceId) {
					selectPiece = tmpData.Value;
					break;
				}
			}

			//Mission Information
			if (selectPiece != null) {
				// The panel counts as cleared if this play cleared it or the piece already has a
				// positive clear_state.
				bool isPanelClear = resultInfo.isClear || selectPiece.clear_state > 0;
				objectMissionClear.SetActive (isPanelClear);
				objectMissionFailed.SetActive (!isPanelClear);

				labelMissionText.text = selectPiece.mission_text;

				ItemData tmpItem = selectPiece.itemInfo;
				itemIcon.SetActive(tmpItem.item_type, tmpItem.item_id, tmpItem.item_count, tmpItem.item_name);

				//ミッション達成数
				if (selectPiece.play_type == 0 && selectPiece.clear_state > 0) {//クリアしていたらクリア表示に
					labelMissionClearCountTitle.text = "ミッションを達成しました。";
					Utility.DestroyObj(labelMissionClearCount.gameObject);
					Utility.DestroyObj(labelMissionClearCountUnit.gameObject);
				} else {//まだならあと何回
					// The remaining amount is clear_score minus target_clear_count, clamped at 0;
					// e.g. 5 and 3 show 2, while 3 and 5 show 0 and switch to the completed
					// message below.
					int leftTimes = selectPiece.clear_score - selectPiece.target_clear_count;
					leftTimes = leftTimes < 0 ? 0 : leftTimes;
					labelMissionClearCount.text = leftTimes.ToString ();
					// A ranking type outside these four leaves the unit label unchanged.
					if (selectPiece.GetRankingType () == CreateTourRankButton.RankingType.SCORE) {
						labelMissionClearCountUnit.text = "スコア";
					} else if (selectPiece.GetRankingType () == CreateTourRankButton.RankingType.POINT) {
						labelMissionClearCountUnit.text = "ポイント";
					} else if (selectPiece.GetRankingType () == CreateTourRankButton.RankingType.COUNT) {
						labelMissionClearCountUnit.text = "回";
					} else if (selectPiece.GetRankingType () == CreateTourRankButton.RankingType.COMBO) {
						labelMissionClearCountUnit.text = "コンボ";
					}

					if (leftTimes <= 0) {
						labelMissionClearCountTitle.text = "ミッションを達成しました。";
						Utility.DestroyObj(labelMissionClearCount.gameObject);
						Utility.DestroyObj(labelMissionClearCountUnit.gameObject);
					}
				}

				//パネル達成率
				int allPieceCnt = 0;
				int clearPieceCnt = 0;
				foreach(KeyValuePair<int, EventPanelPieceData> tmpData in resultInfo.panelInfo.pieceList) {
					allPieceCnt++;
					if(tmpData.Value.clear_state > 0) clearPieceCnt++;
				}
				
				// Every piece in the list is counted, e.g. 3 cleared out of 9 shows "3 / 9".
				labelPanelClearCount.text = clearPieceCnt.ToString() + " / " + allPieceCnt.ToString();
				
			}
		}
		isDisplayFinished = false;
		StartCoroutine ("Display");
	}

	private IEnumerator Display() {
		
		//整列
		yield return new WaitForSeconds(0.1f);
		
		// The 0.1 s wait puts the layout after the frame in which labels were written or removed.
		tableMissionClearCount.Reposition();
		Bounds bo = NGUIMath.CalculateRelativeWidgetBounds(tableMissionClearCount.transform);
		// The table is shifted left by half its measured width, e.g. a width of 240 gives x =
		// -120; assigning a Vector2 also sets z to 0.
		tableMissionClearCount.transform.localPosition = 
			new Vector2(-(bo.size.x / 2f), tableMissionClearCount.transform.localPosition.y);
		
		tablePanelClearCount.Reposition();
		bo = NGUIMath.CalculateRelativeWidgetBounds(tablePanelClearCount.transform);
		tablePanelClearCount.transform.localPosition = 
			new	Vector2(-(bo.size.x / 2f), tablePanelClearCount.transform.localPosition.y);
		
		yield return new WaitForSeconds(1.0f);
		isDisplayFinished = true;
	}
}
