/*
 * Shows a closed event-05 panel page in either a cleared or a failed state. When the panel data
 * has loaded, CreatePanelFinished reads clear_state once into isPanelClear. That flag picks the
 * state object, allows reward taps and decides whether a guide line is drawn. It then starts the
 * mission-clear effect after a one-second argument. When that effect ends, a cleared panel hides
 * its pieces. Tapping the reward opens a bromide detail modal when the item is a bromide.
 */
using UnityEngine;

/// <summary>
/// イベント05閉じているページ
/// </summary>
public class Event05_ClosePage : Event05_HomeBase {

	//-------------------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------------------
	// NGUIプレハブ名
	public const string PREFAB_NAME = "Event05_ClosePage";

	//-------------------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------------------
	public GameObject		objectDragPanel;
	public GameObject		objectStateClear;
	public GameObject		objectStateFailed;
	public BoxCollider		colliderRewardItem;

	private bool		isPanelClear;

	/// <summary>
	/// <see cref="Event05_ClosePage"/> を設定する。
	/// </summary>
	/// <param name="in_pageSequencer">In page sequencer.</param>
	public override void SetActive( PageSequencerBase in_pageSequencer ) {

		base.SetActive( in_pageSequencer );
	}

	/// <summary>
	/// パネル必要情報取得終了.
	/// </summary>
	protected override void CreatePanelFinished() {

		// Any clear_state above zero counts as cleared, so 0 or a negative value shows the failed
		// state.
		isPanelClear = panelInfo.clear_state > 0;

		objectStateClear.SetActive( isPanelClear );
		objectStateFailed.SetActive( ! isPanelClear );

		// Tapping the reward only reaches OnRewardItemButton while this collider is enabled, so
		// rewards respond only on cleared panels.
		colliderRewardItem.enabled = isPanelClear;

		if( ! isPanelClear ) {
			CreateGuideLine();
		}

		// The coroutine is started by its name with 1.0f as its single argument, so a method with
		// exactly that name and a float parameter must exist on this object.
		StartCoroutine( "PlayPieceMissionClearEffect", 1.0f );
	}

	/// <summary>
	/// パネル表示位置調整.
	/// </summary>
	private void SetDisplayPanelEffect() {
	
		if( objectDragPanel != null ) {

			float addMoveX = 75f;

			UIPanel p = objectDragPanel.GetComponent<UIPanel>();
			UIDraggablePanel dp = objectDragPanel.GetComponent<UIDraggablePanel>();
			SpringPanel sp = objectDragPanel.GetComponent<SpringPanel>();

			// Dragging and spring motion are switched off while the position and clip range are
			// changed by hand, and dragging is turned back on afterwards.
			dp.enabled = false;
			if( sp != null ) {
				sp.enabled = false;
			}

			objectDragPanel.transform.localPosition = new Vector3(
					objectDragPanel.transform.localPosition.x,
					objectDragPanel.transform.localPosition.y + addMoveX,
					objectDragPanel.transform.localPosition.z
					);
			
			// 保持しているClipRangeをアレンジする
			Vector4 cr = p.clipRange;
			// The panel moved up by 75, so the clip centre is moved down by 75 in panel space. For
			// example, clip y 0 becomes -75, which keeps the visible area fixed on screen while
			// the content shifts.
			cr.y -= addMoveX;
			p.clipRange = cr;

			// 戻す
			dp.enabled = true;
		}
	}

	/// <summary>
	/// ミッションクリア演出終了.
	/// </summary>
	protected override void MissionClearEffectFinished() {

		// Only a cleared panel hides its pieces after the effect; a failed panel keeps them shown.
		if( isPanelClear ) {

			SetDisplayPanelPiece( false );
		}
	}

	/// <summary>
	/// 報酬アイテム選択
	/// </summary>
	private void OnRewardItemButton() {


		// Only bromide items open anything; every other item type falls through and the tap does
		// nothing.
		switch( panelInfo.itemInfo.item_type ) {
			case (int)ITEMTYPE.BROMIDE : {

				// A modal opens only when card data exists and no other modal is already
				// appearing, so repeated taps cannot stack detail modals.
				if( ( panelInfo.itemInfo.cardInfo != null ) &&
						!ObjectManager.Instance.sceneCon.modalApearing ) {

					// 一旦お試しでブロマイド所持レベルを上書きする
					panelInfo.itemInfo.cardInfo.level = 1;

					// The detail modal is created under the main anchor and then filled with the
					// card data.
					GameObject modalBromideInfo = InstantiateObjects(
							"Prefabs/2_BromideItems/",
							"BromideDetailModal",
							ObjectManager.Instance.MainAnchor );

					modalBromideInfo.GetComponent<BromideDetailController>()
							.setActive( panelInfo.itemInfo.cardInfo, null );
				}
			}break;
		}
	}

};
