/*
 * Shows the mission details for one panel piece. SetActive stores the receiver, event, panel and
 * piece, then fills the texts and the stamina cost. It plays the open sound if one is set and
 * makes the modal appear. The clear-state and event-end checks choose between the clear and
 * not-clear button sets and between the two title sprites. Each group of widgets is re-centred by
 * a coroutine that waits briefly, then measures the group and shifts it left by half its width.
 * Update runs checkEnd every frame, and the buttons pass the piece to the receiver for ranking or
 * play.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Event05_Missionモーダルコントローラ
/// </summary>
public class Event05_MissionModal : common_Controller {
	
	//-------------------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------------------
	// NGUIプレハブ名
	public const string PREFAB_NAME = "Event05_MissionModal";

	//-------------------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------------------
	public 	AudioClip					openModalSe;

	//-------------------------------------------------------
	// モーダル
	//-------------------------------------------------------
	public 	UISprite			spriteTitle;
	public	UILabel				labelMissionText;

	//-------------------------------------------------------
	// 消費体力
	//-------------------------------------------------------
	public 	GameObject 			objectConsume;
	
	/// <summary>
	/// Centred by SetObjectCentered after the target count text is set.
	/// </summary>
	public 	GameObject 			objectTargetCount;

	/// <summary>
	/// Centred by SetObjectCentered after the remaining-piece text is set.
	/// </summary>
	public 	GameObject 			objectPanelCount;

	public	GameObject			objectIconHeart;		///< ハートアイコン
	public	GameObject			objectIconSoundoll;		///< ソーダアイコン

	public  UILabel				labelConsumeText;

	public	Color				colorConsumeHeart;
	public	Color				colorConsumeSoundoll;		//< ソーダ色

	//-------------------------------------------------------
	// 進行状況表示
	//-------------------------------------------------------
	public	UILabel				labelTargetClearCount;

	public  UILabel				labelPanelPieceCount;

	//-------------------------------------------------------
	// ボタン
	//-------------------------------------------------------
	public 	GameObject			objectClearButtons;

	public 	GameObject			objectNotClearButtons;

	/// <summary>
	/// Gets the ranking and play requests; it must be set by SetActive before those buttons are
	/// used.
	/// </summary>
	private IEvent05_PanelPieceAction		eventRecevier;			///< モーダルレシーバ
	
	private EventPanelData 				panelInfo;				///< パネル情報
	private EventPanelPieceData 		pieceInfo;				///< パネルピース情報
	private EventInfo				eventInfo;			//< イベント情報

	//-------------------------------------------------------------------------
	// メンバ関数
	//-------------------------------------------------------------------------

    /// <summary>
    /// 準備
    /// </summary>
	public void SetActive(
			IEvent05_PanelPieceAction	in_eventRecevier,
			EventInfo				in_eventInfo,
			EventPanelData 		in_panelInfo,
			EventPanelPieceData 	in_pieceInfo ) {

		eventRecevier	= in_eventRecevier;
		eventInfo 		= in_eventInfo;
		panelInfo		= in_panelInfo;
		pieceInfo		= in_pieceInfo;
		
		// ミッションモーダルSET
		SetTexts();

		// Runs after SetTexts, and both rely on the fields assigned just above, so the assignments
		// must come first.
		SetConsume();

		if( openModalSe != null ) {

			playSE( openModalSe );
		}

		onModal_Appear();
	}

	//-------------------------------------------------------------------------
	// 各情報セットメソッド
	//-------------------------------------------------------------------------
    /// <summary>
    /// テキストのセット
    /// </summary>
	private void SetTexts() {

		// Any clear_state above zero counts as a cleared piece and also selects the cleared title
		// sprite below.
		bool isPieceClear = pieceInfo.clear_state > 0;
		bool isEventEnd = eventInfo.IsEventClose ();

		// The clear buttons are shown by default, and each branch below overrides this.
		objectClearButtons.SetActive( true );
		objectNotClearButtons.SetActive( false );

		// With play_type 1, the clear state is ignored: the clear buttons appear only after the
		// event has closed, and the not-clear buttons appear while it is still running. The
		// not-clear set stays hidden from the default when the event has ended.
		if( pieceInfo.play_type == 1 ) {

			if( isEventEnd ){
				objectClearButtons.SetActive( true );
			} else {
				objectClearButtons.SetActive( false );
				objectNotClearButtons.SetActive( true );
			}
		} else {
			// 通常
			if( ( isPieceClear == false ) && ( isEventEnd == false ) ) {

				objectClearButtons.SetActive( false );
				objectNotClearButtons.SetActive( true );

			} else {
				
				objectClearButtons.SetActive( true );
				objectNotClearButtons.SetActive( false );
			}
		}

		// タイトル
		if( spriteTitle != null ) {

			// ミッション名プレートのスプライトを差し変え
			if( isPieceClear ) {

				spriteTitle.spriteName = "Logo_MISSIONCLEAR01";
			} else {

				spriteTitle.spriteName = "Logo_MISSION";
			}

			// spriteをピクセルサイズに
			spriteTitle.MakePixelPerfect();
		}

		// メッセージ
		if( labelMissionText != null ) {
			labelMissionText.text = pieceInfo.mission_text;
		}

		// クリア目安数
		if( labelTargetClearCount != null ) {

			// The shown progress is capped at clear_score: target_clear_count 1500 with
			// clear_score 1000 shows "1,000 / 1,000", while 700 shows "700 / 1,000".
			int targetCount = 0;

			// 目標は超えないように
			if( pieceInfo.target_clear_count > pieceInfo.clear_score ) {

				targetCount = pieceInfo.clear_score;
			} else {

				targetCount = pieceInfo.target_clear_count;
			}

			// 文字カンマ付き
			string tmpStr = string.Format("{0:#,0}", targetCount);
			string tmpCount = string.Format("{0:#,0}", pieceInfo.clear_score);

			// NGUI colour tags colour the progress number in the first colour, and the separator
			// and goal in the second colour.
			labelTargetClearCount.text = "[E55B91]" + tmpStr + "[333333] / " + tmpCount;
		}

		// 目標数オブジェクトのサイズ取得、中央化
		StartCoroutine( "SetObjectCentered", objectTargetCount );

		// ポイント数
		if( labelPanelPieceCount != null ) {

			// Remaining pieces equal total minus cleared, padded to at least two digits, so 3
			// shows as "03".
			int panelPieceCount = panelInfo.piece_count - panelInfo.piece_clear_count;
			labelPanelPieceCount.text = panelPieceCount.ToString().PadLeft( 2, '0' );
		}

		//ポイント数サイズ取得、中央化
		StartCoroutine( "SetObjectCentered", objectPanelCount );
	}

    /// <summary>
    /// 消費のセット
    /// </summary>
	private void SetConsume() {

		// 消費アイコン表示
		if( objectIconHeart != null ) {
			// Each icon is shown only when the stamina type matches it exactly; an unknown type
			// hides both icons.
			objectIconHeart.SetActive( pieceInfo.stageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART );
		}
		
		if( objectIconSoundoll != null ) {
			objectIconSoundoll.SetActive( pieceInfo.stageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL );
		}

		// 消費体力
		if( labelConsumeText != null ) {
			
			// A heart cost is shown as a plain negative number, and a soundoll cost gets thousands
			// separators, so 1500 shows as "-1,500". For any other type the label text and colour
			// are left as they were.
			if (pieceInfo.stageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART) {

				labelConsumeText.text = "-" + pieceInfo.stageInfo.use_stamina.ToString ();
				labelConsumeText.color = colorConsumeHeart;
			
			} else if( pieceInfo.stageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL ) {

				labelConsumeText.text = "-" + string.Format( "{0:#,0}", pieceInfo.stageInfo.use_stamina );
				labelConsumeText.color = colorConsumeSoundoll;
			}
		}

		// 消費のステージオブジェクトのサイズ取得、中央化
		StartCoroutine( "SetObjectCentered", objectConsume );
	}

    /// <summary>
    /// オブジェクトを真ん中に
    /// </summary>
	private IEnumerator SetObjectCentered( GameObject in_object ) {

		// The short wait gives the widgets time to update their size after the text changes, so
		// the bounds are measured on the new content.
		yield return new WaitForSeconds( 0.1f );

		if( in_object != null ) {

			UITable table = in_object.GetComponent<UITable>();

			if( table != null ) {
				// Lays out the table's children first so the bounds include their final positions.
				table.Reposition();
			}

			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds( in_object.transform );

			Vector3 pos = in_object.transform.localPosition;
			// x is set to minus half the measured width, so a group 200 wide moves to x = -100,
			// while y and z stay as they were.
			pos.x = -( bounds.size.x / 2 );
			in_object.transform.localPosition = pos;
		}
	}

	//-------------------------------------------------------------------------
	// 共通
	//-------------------------------------------------------------------------
    /// <summary>
    /// 更新
    /// </summary>
	private void	Update() {
		// checkEnd runs every frame while this modal exists.
		checkEnd();
	}

    /// <summary>
    /// モーダル終了ボタン
    /// </summary>
	private void	OnCloseModal() {
		onModal_Hide();
	}
	
    /// <summary>
    /// ランキング表示ボタン
    /// </summary>
	private void OnRankingButton() {

		eventRecevier.OnDisplayPanelPieceRanking( pieceInfo );
	}

    /// <summary>
    /// 遊ぶボタン
    /// </summary>
	private void OnPlayButton() {

		// The receiver is told to play this piece before the modal is hidden.
		eventRecevier.OnPlayPanelPiece( pieceInfo );
		onModal_Hide();
	}
};
