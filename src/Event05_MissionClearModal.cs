/*
 * Shows the reward modal after a mission clear, in one of two modes. The piece overload stores the
 * receiver, panel and piece. It shows the piece's reward item and the number of pieces still left.
 * The panel overload stores only the receiver and panel, shows the panel's reward item and hides
 * the count. Both overloads play the open sound if one is set and then make the modal appear.
 * Closing hides the modal and hands pieceInfo back to the receiver. In panel mode that field is
 * not set by this call, so it holds whatever an earlier piece call left, or null.
 */
using UnityEngine;

/// <summary>
/// Event05_MissionClearモーダルコントローラ
/// </summary>
public class Event05_MissionClearModal : common_Controller {

	//-------------------------------------------------------------------------
	// 列挙体
	//-------------------------------------------------------------------------
	private enum RewardType {
		
		/// <summary>
		/// Set by the panel overload; PANEL_PIECE is set by the piece overload.
		/// </summary>
		PANEL_SHEET = 0,
		
		PANEL_PIECE,
	}

	//-------------------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------------------
	// NGUIプレハブ名
	public const string PREFAB_NAME = "Event05_MissionClearModal";

	//-------------------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------------------
	public 	AudioClip					openModalSe;

	private RewardType					rewardType;

	public 	ItemIcon					itemIcon;				///< アイテムアイコン
	
	public 	GameObject 					objectPanelPieceCount;
	public 	UILabel						labelPanelPieceCount;

	/// <summary>
	/// Receives the close notification; it must be set by one of the SetActive overloads before the
	/// close button is pressed.
	/// </summary>
	private IEvent05_PanelPieceAction	eventRecevier;			///< モーダルレシーバ
	
	private EventPanelData 			panelInfo;				///< パネル情報
	private EventPanelPieceData 	pieceInfo;				///< パネルピース情報

	//-------------------------------------------------------------------------
	// メンバ関数
	//-------------------------------------------------------------------------

	//-------------------------------------------------------
	// パネルピース
	//-------------------------------------------------------
    /// <summary>
    /// 準備
    /// </summary>
	public void SetActive( IEvent05_PanelPieceAction in_eventRecevier, EventPanelData in_panelInfo, EventPanelPieceData in_panelPieceInfo ) {

		eventRecevier		= in_eventRecevier;
		panelInfo			= in_panelInfo;
		pieceInfo			= in_panelPieceInfo;

		rewardType			= RewardType.PANEL_PIECE;
		
		// The reward shown is the piece's own item, not the panel's.
		ItemData itemData	= pieceInfo.itemInfo;

		itemIcon.SetActive(
				itemData.item_type,
				itemData.item_id,
				itemData.item_count,
				itemData.item_name );

		// The remaining-piece counter is shown only in piece mode and hidden in panel mode.
		objectPanelPieceCount.SetActive( true );

		// Remaining = total pieces minus cleared pieces, padded to two digits: 9 - 4 gives "05".
		// PadLeft never truncates, so 123 stays "123" and -1 stays "-1".
		int panelPieceCount = panelInfo.piece_count - panelInfo.piece_clear_count;
		labelPanelPieceCount.text = panelPieceCount.ToString().PadLeft( 2, '0' );

		if( openModalSe != null ) {

			playSE( openModalSe );
		}

		// The modal is made to appear only after the icon, counter and sound are set up.
		onModal_Appear();
	}

	//-------------------------------------------------------
	// パネル
	//-------------------------------------------------------
    /// <summary>
    /// 準備
    /// </summary>
	public void SetActive(
			IEvent05_PanelPieceAction			in_eventRecevier,
			EventPanelData 					in_panelInfo ) {

		eventRecevier		= in_eventRecevier;
		panelInfo			= in_panelInfo;
		
		rewardType			= RewardType.PANEL_SHEET;
		
		ItemData itemData	= panelInfo.itemInfo;

		itemIcon.SetActive(
				itemData.item_type,
				itemData.item_id,
				itemData.item_count,
				itemData.item_name );

		// Panel mode has no remaining-piece counter.
		objectPanelPieceCount.SetActive( false );

		if( openModalSe != null ) {

			playSE( openModalSe );
		}

		onModal_Appear();
	}

	//-------------------------------------------------------
	// 共通
	//-------------------------------------------------------
	/// <summary>
	/// モーダル終了ボタン
	/// </summary>
	private void OnCloseModal() {
	
		onModal_Hide();

		// The modal is hidden first, then the receiver is told which piece was closed.
		eventRecevier.OnCloseMissionClearModal( pieceInfo );
	}

};
