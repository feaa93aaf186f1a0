using UnityEngine;

/// <summary>
/// イベント５出来事管理 
/// </summary>
public interface IEvent05_PanelPieceAction
{
	/// <summary>
	/// パネルピースを選択した時
	/// </summary>
	void OnSelectPanelPiece(EventPanelPieceData in_panelPiece);

	/// <summary>
	/// パネルピースをプレイする時
	/// </summary>
	void OnPlayPanelPiece(EventPanelPieceData in_panelPiece);

	/// <summary>
	/// ミッションモーダルの×ボタンを押した時
	/// </summary>
	void OnCloseMissionModal(EventPanelPieceData in_panelPiece);

	/// <summary>
	/// ミッションクリアモーダルを閉じた時
	/// </summary>
	void OnCloseMissionClearModal(EventPanelPieceData in_panelPiece);

	/// <summary>
	/// ランキングボタンを押した時
	/// </summary>
	void OnDisplayPanelPieceRanking(EventPanelPieceData in_panelPiece);
}
