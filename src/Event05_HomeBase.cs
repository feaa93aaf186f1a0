/*
 * Runs the event's home screen as a chain of steps. Activating the page starts three image
 * downloads in order (top banner, reward picture, reward background), and each callback starts the
 * next. The last callback builds the board of mission pieces over the reward picture, sized from
 * that picture's texture, and draws guide lines between the pieces. A delayed coroutine then plays
 * one queued piece-clear effect per run, or the full-board completion. Only when nothing is left
 * does it hide the touch blocker. Button and piece callbacks open the help, mission and ranking
 * dialogs, and a temporary object fetches the ranking results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event05_HomeBase : ReleaseEventTypePageBase, IEvent05_PanelPieceAction
{
	
	#region members
	private const string PANEL_REWARD_ITEM_TEXTURE_NAME		= "PanelRewardItem_";
	private const string PANEL_REWARD_BACK_TEXTURE_NAME		= "PanelRewardBack_";
	
	protected enum ImageLoadState
	{
		NONE,
		TOP_BANNER,
		REWARD_ITEM,
		REWARD_BACK
	}
	/// <summary>
	/// Tells setImageData which image has just arrived. It is set before each request and goes back
	/// to NONE after the last one, so any later callback matches no case and is ignored.
	/// </summary>
	protected ImageLoadState	imageLoadState	= ImageLoadState.NONE;
	
	public UITexture textureTopBanner;
	public UILabel labelTimeLimit;
	public UIGrid gridPanel;
	public GameObject parentPanel;
	public GameObject parentGuideLine;
	
	public UITexture texturePanelRewardItem;
	public UITexture texturePanelRewardBack;
	
	public GameObject objectTouchCut;
	#endregion

	#region variable
	protected EventTypeInfo.EVENT_TYPE	eventType;
	protected EventInfo					eventInfo;
	protected EventTypeInfo				eventTypeInfo;
	protected EventBannerInfo			eventBannerInfo;
	protected EventPanelData			panelInfo;
	
	/// <summary>
	/// Holds the ranking request component while a request runs; each ranking callback destroys it.
	/// </summary>
	protected GameObject				objectGetRankingData;
	
	/// <summary>
	/// Pieces with clear_state 1 that still wait for their clear effect; each run of
	/// PlayPieceMissionClearEffect takes one.
	/// </summary>
	protected List<Event05_PanelPiece>	pieceClearEffectList;
	/// <summary>
	/// Set while a mission dialog is open, so a jump to the friend scene can hide it first;
	/// OnCloseMissionModal clears it.
	/// </summary>
	protected Event05_MissionModal		missionModal;
	
	/// <summary>
	/// CreatePanel fills these three fields: the left edge and top of the guide lines, their
	/// lengths (the whole picture size) and their spacing (one piece size).
	/// </summary>
	private Vector2						guideBasePosition;
	private Vector2						guideLength;
	private Vector2						guideInterval;
	/// <summary>
	/// The piece whose ranking was last requested; the ranking callback gets no piece argument, so
	/// it reads this field.
	/// </summary>
	private EventPanelPieceData			panelPieceInfo;
	#endregion

	#region PageBase

	public override void SetActive (PageSequencerBase in_pageSequencer)
	{
		base.SetActive ( in_pageSequencer );

		eventType		= sequencer.eventType;
		eventInfo		= sequencer.eventInfo;
		eventBannerInfo	= sequencer.eventBannerInfo;
		eventTypeInfo	= sequencer.eventTypeInfo;
		// The user info must be an Event05_UserInfo; with any other type the cast gives null and
		// reading panelInfo throws.
		panelInfo		= ( eventTypeInfo.userEventInfo as Event05_UserInfo ).panelInfo;
		
		// Only the first download starts here; setImageData starts the others in order.
		GetImageStart( ImageLoadState.TOP_BANNER );
		
		if( labelTimeLimit != null )
		{
			labelTimeLimit.text = eventInfo.GetTimeLimitText();
		}
	}
	
	protected void GetImageStart( ImageLoadState in_state )
	{
		imageLoadState				= in_state;
		
		string path					= string.Empty;
		switch( imageLoadState )
		{
		case ImageLoadState.TOP_BANNER:
			path					= eventInfo.top_img_url;
			this.getImageData( "Images/Event/TopBanner/", path, eventBannerInfo.version_id );
			break;
		
		case ImageLoadState.REWARD_ITEM:
			// Builds names such as "PanelRewardItem_03.png" for index 3; PadLeft only pads to two
			// digits, so index 12 gives "12" and 123 stays "123".
			path					+= PANEL_REWARD_ITEM_TEXTURE_NAME;
			path					+= panelInfo.index.ToString().PadLeft(2, '0');
			path					+= ".png";
			this.getImageData( eventInfo.GetFilePath(),  path, eventBannerInfo.version_id );
			break;
		case ImageLoadState.REWARD_BACK:
			path					+= PANEL_REWARD_BACK_TEXTURE_NAME;
			path					+= panelInfo.index.ToString().PadLeft(2, '0');
			path					+= ".png";
			this.getImageData( eventInfo.GetFilePath(), path, eventBannerInfo.version_id );
			break;
		}
	}
	
	private void CreatePanel()
	{
		// 行列数を取得
		var columnCount	= panelInfo.column_count;
		var rowCount	= panelInfo.row_count;
		
		// パネルパーツ位置情報を取得
		Vector2	basePosition	= Vector2.zero;
		basePosition.x			= texturePanelRewardItem.transform.localPosition.x;
		basePosition.y			= texturePanelRewardItem.transform.localPosition.y;
		
		// 全体サイズを取得
		Vector2	panelSize;
		// The size is read from the loaded texture, so this must run after the REWARD_ITEM
		// download has set it.
		panelSize.x				= texturePanelRewardItem.mainTexture.width;
		panelSize.y				= texturePanelRewardItem.mainTexture.height;
		
		// パネル数で割った１つあたりのサイズを取得
		Vector2	pieceSize;
		pieceSize.x				= panelSize.x / columnCount;
		pieceSize.y				= panelSize.y / rowCount;
		
		// 親オブジェクトの配置位置の計算
		Vector2 posParentObj	= Vector2.zero;
		
		// 背景の左端（DepthMask.leftside）を画面左端に合わせる
		posParentObj.x			+= basePosition.x - panelSize.x / 2;
		// パーツの左端が背景の左端にくるように
		posParentObj.x			+= pieceSize.x / 2;
		
		// 1マス目を基準に行列を設定
		posParentObj.y			-= pieceSize.y / 2;
		
		// Example: a 600x400 picture at local x 0 with 3 columns and 2 rows gives 200x200 pieces.
		// The parent moves to x = 0 - 300 + 100 = -200, so the first cell's centre sits half a
		// piece in from the picture's left edge, and to y = -100, half a piece down.
		parentPanel.transform.localPosition = new Vector3( posParentObj.x, posParentObj.y, 0 );
		
		pieceClearEffectList	= new List<Event05_PanelPiece>();
		foreach( KeyValuePair<int,EventPanelPieceData> pair in panelInfo.pieceList )
		{
			EventPanelPieceData pieceData = pair.Value;
			
			GameObject pieceObj;
			pieceObj				= InstantiateObjects
									(
									"Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
									"Event05_PanelPiece",
									parentPanel
									);
			// The zero-padded id keeps name order the same as id order: 7 gives PanelPiece_0007
			// and 12 gives PanelPiece_0012.
			pieceObj.name			= "PanelPiece_" + pieceData.panel_piece_id.ToString().PadLeft(4,'0');
			
			Event05_PanelPiece	script	= pieceObj.GetComponent<Event05_PanelPiece>();
			script.SetActive( this, eventInfo, panelInfo, pieceData, pieceSize, gameObject );
			
			// クリア演出がある場合、キューに登録する
			if( pieceData.clear_state == 1 )
			{
				pieceClearEffectList.Add( script );
			}
		}
		
		// A horizontal layout with maxPerLine set to the column count fills rows left to right and
		// wraps after each full row. With cells one piece in size, 6 pieces at 3 columns make 2
		// rows.
		gridPanel.arrangement	= UIGrid.Arrangement.Horizontal;
		gridPanel.maxPerLine	= columnCount;
		gridPanel.cellWidth		= pieceSize.x;
		gridPanel.cellHeight	= pieceSize.y;
		gridPanel.Reposition();
		
		// The guide lines start at the picture's left edge, which is x = -300 in the example
		// above.
		guideBasePosition		= basePosition;
		guideBasePosition.x		-= panelSize.x / 2;
		
		guideLength				= panelSize;
		guideInterval			= pieceSize;
		
		CreatePanelFinished();
	}
	
	protected virtual void CreatePanelFinished()
	{
		CreateGuideLine();
		// The string form of StartCoroutine passes the single float argument; the one-second wait
		// delays the first clear effect after the board appears.
		StartCoroutine( "PlayPieceMissionClearEffect", 1.0f );
	}
	
	/// <summary>
	/// Draws lines only on the inner boundaries: column count minus one vertical lines and row
	/// count minus one horizontal lines. With the example's 200-wide pieces, the verticals sit at
	/// -300 + 200 = -100 and -300 + 400 = 100, each the full picture height long. A 1x1 board draws
	/// no lines.
	/// </summary>
	protected void CreateGuideLine()
	{
		int		max;
		int		thick	= 4;
		
		max		= panelInfo.column_count - 1;
		for( int i = 0; i < max; ++i )
		{
			GameObject		lineObj;
			lineObj					= InstantiateObjects(
														"Prefabs/C_CommonItems/",
														"DrawLine",
														parentGuideLine
														);
			lineObj.name			= "GuideLine_Vertical_" + i.ToString().PadLeft(2, '0');
			
			DrawLine		script	= lineObj.GetComponent<DrawLine>();
			script.direction		= DrawLine.Direction.VERTICAL;
			script.alpha			= 1;
			script.depth			= 0;
			script.thick			= thick;
			
			script.length			= (int)guideLength.y;
			
			script.position.x		= guideBasePosition.x + guideInterval.x * (i+1);
			script.position.y		= guideBasePosition.y;
			
			script.isUpdate			= true;
		}
		
		max		= panelInfo.row_count - 1;
		for( int i = 0; i < max; ++i )
		{
			GameObject		lineObj;
			lineObj					= InstantiateObjects(
														"Prefabs/C_CommonItems/",
														"DrawLine",
														parentGuideLine
														);
			lineObj.name			= "GuideLine_Horizontal_" + i.ToString().PadLeft(2, '0');
			
			DrawLine		script	= lineObj.GetComponent<DrawLine>();
			script.direction		= DrawLine.Direction.HORIZONTAL;
			script.alpha			= 1;
			script.depth			= 0;
			script.thick			= thick;
			
			script.length			= (int)guideLength.x;
			
			script.position.x		= guideBasePosition.x;
			script.position.y		= guideBasePosition.y - guideInterval.y * (i+1);
			
			script.isUpdate			= true;
		}
	}
	
	/// <summary>
	/// Each run does one step: it starts one queued piece effect, or else plays the board
	/// completion if the board is cleared, or else finishes. OnCloseMissionClearModal restarts it
	/// with no delay to take the next step.
	/// </summary>
	protected IEnumerator PlayPieceMissionClearEffect( float in_waitTime )
	{
		yield return new WaitForSeconds( in_waitTime );
		
		if( pieceClearEffectList.Count > 0 )
		{
			// Only the first queued piece is taken. Breaking right after Remove stops the foreach
			// before it moves on over the changed list, which would throw.
			foreach( Event05_PanelPiece piece in pieceClearEffectList )
			{
				piece.StartOpenClearEffect();
				pieceClearEffectList.Remove( piece );
				break;
			}
		}
		else if( panelInfo.clear_state == 1 )
		{
			// The board completion plays only after the queue is empty, so every piece effect
			// comes first.
			GameObject		effectObject;
			effectObject	= InstantiateObjects (
												 "Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
												 "Event05_MissionComplete",
												 gameObject
												 );
			Event05_MissionComplete	effect	= effectObject.GetComponent<Event05_MissionComplete>();
			effect.SetActive( this, panelInfo, gameObject ); 
		}
		else
		{
			// The touch blocker stays up through all the effects and is hidden only here, when
			// nothing is left to show.
			MissionClearEffectFinished();
			objectTouchCut.SetActive(false);
		}
	}
	
	protected virtual void MissionClearEffectFinished()
	{
	}
	
	/// <summary>
	/// Turns every piece under parentPanel on or off at once; nothing happens if parentPanel is
	/// unassigned.
	/// </summary>
	protected void SetDisplayPanelPiece( bool in_isDisplay )
	{
		if( parentPanel != null )
		{
			for( int i = 0; i < parentPanel.transform.childCount; ++i )
			{
				Transform child		= parentPanel.transform.GetChild( i );
				child.gameObject.SetActive( in_isDisplay );
			}
		}
	}
	
	/// <summary>
	/// The piece ranking dialog gets this method instead of the receiver's handler, so any open
	/// mission dialog is hidden before the move to the friend scene.
	/// </summary>
	private void OnMoveFriendScene()
	{
		if( missionModal != null )
		{
			missionModal.onModal_Hide();
		}
		sequencer.eventReceiver.OnMoveFriendScene();
	}
	#endregion

	#region CallBack Event
	
	/// <summary>
	/// The order matters, because CreatePanel reads the size of the reward item texture and so must
	/// run after all three images have arrived.
	/// </summary>
	public override void setImageData( Texture2D img )
	{
		switch( imageLoadState )
		{
		case ImageLoadState.TOP_BANNER:
			textureTopBanner.mainTexture	= img;
			textureTopBanner.MakePixelPerfect();
			GetImageStart( ImageLoadState.REWARD_ITEM );
			break;
		case ImageLoadState.REWARD_ITEM:
			texturePanelRewardItem.mainTexture	= img;
			texturePanelRewardItem.MakePixelPerfect();
			GetImageStart( ImageLoadState.REWARD_BACK );
			break;
		case ImageLoadState.REWARD_BACK:
			texturePanelRewardBack.mainTexture	= img;
			texturePanelRewardBack.MakePixelPerfect();
			// The state is reset before CreatePanel, so a later callback cannot build the board a
			// second time.
			imageLoadState					= ImageLoadState.NONE;
			{
				// パネルの作成
				CreatePanel();
			}
			break;
		}
	}
	
	private void OnDetailButton()
	{
		GameObject			obj;
		obj					= InstantiateObjects(
												"Prefabs/2_TourEventItem/ReleaseEvent/Common/",
												ReleaseEventTopTutorial.PREFAB_NAME,
												ObjectManager.Instance.MainAnchor
												);
		
		ReleaseEventTopTutorial			script	= obj.GetComponent<ReleaseEventTopTutorial>();
		script.SetActive( null, eventBannerInfo );
	}
	
	private void OnRankingButton()
	{
		// A new object carries the request component, and the result callback destroys it.
		objectGetRankingData	= new GameObject();
		GetEventRanking script	= objectGetRankingData.AddComponent<GetEventRanking>();
		script.GetEventTotalRanking( eventInfo.event_id, (int)eventType, OnGetTotalRankingFinished );
	}
	
	private void OnGetTotalRankingFinished( int in_userRank, int point, List<RankingInfo> in_rankingList, List<RankingInfo> in_friendRankingList )
	{
		// Stores the returned rank on the event info before the total ranking dialog opens.
		Utility.DestroyObj( objectGetRankingData );
		// ユーザー順位の更新
		eventTypeInfo.user_rank				= in_userRank;
		
		IReleaseEventTypePageMessage		eventReceiver;
		eventReceiver						= sequencer.eventReceiver;
		
		GameObject			obj;
		obj					= InstantiateObjects(
												"Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
												"Event05_RankingModal",
												gameObject
												);
		Event05_RankingController			script	= obj.GetComponent<Event05_RankingController>();
		// This dialog gets the receiver's handler directly, so no mission dialog is hidden first.
		script.SetActiveTotal( eventInfo, eventType, in_rankingList, in_friendRankingList, eventBannerInfo, panelInfo,
							eventReceiver.OnMoveFriendScene
							);
	}
	
	private void OnGetPanelPieceRankingFinished( int in_userRank, int point, List<RankingInfo> in_rankingList, List<RankingInfo> in_friendRankingList )
	{
		Utility.DestroyObj( objectGetRankingData );
		
		GameObject			obj;
		obj					= InstantiateObjects(
												"Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
												"Event05_RankingModal",
												gameObject
												);
		Event05_RankingController			script	= obj.GetComponent<Event05_RankingController>();
		script.SetActivePanelPiece( eventInfo, eventType, in_userRank, point, in_rankingList, in_friendRankingList, eventBannerInfo,
									panelPieceInfo, OnMoveFriendScene
									);
	}
	
	/// <summary>
	/// While the page sequencer is in a transition, taps are dropped, which also stops a quick
	/// second tap from opening a second dialog. A play_type of 0 opens the single-mission dialog,
	/// and any other value opens the all-missions dialog.
	/// </summary>
	public virtual void OnSelectPanelPiece( EventPanelPieceData in_panelPiece )
	{
		// 重複タッチのチェック
		if( pageSequencer.IsTransition() == false )
		{
			string selectButton;
			if( in_panelPiece.play_type == 0 )
			{
				selectButton	= "Event05_MissionModalOne";
			}
			else
			{
				selectButton	= "Event05_MissionModalAll";
			}
			
			GameObject		obj;
			obj				= null;
			obj				= InstantiateObjects(
												"Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
												selectButton,
												gameObject
												);
			
			missionModal	= obj.GetComponent<Event05_MissionModal>();
			missionModal.SetActive( this, eventInfo, panelInfo, in_panelPiece );
		}
	}
	
	public virtual void OnPlayPanelPiece( EventPanelPieceData in_panelPiece )
	{
	}
	
	public virtual void OnCloseMissionModal( EventPanelPieceData in_panelPiece )
	{
		missionModal	= null;
	}
	
	public virtual void OnCloseMissionClearModal( EventPanelPieceData in_panelPiece )
	{
		StartCoroutine( "PlayPieceMissionClearEffect", 0.0f );
	}
	
	public virtual void OnDisplayPanelPieceRanking( EventPanelPieceData in_panelPiece )
	{
		panelPieceInfo				= in_panelPiece;
		
		objectGetRankingData		= new GameObject();
		GetEventRanking		script	= objectGetRankingData.AddComponent<GetEventRanking>();
		script.GetEventStageRanking(	eventInfo.event_id,
										panelPieceInfo.stageInfo.id,
										OnGetPanelPieceRankingFinished,
										null
										);
	}
	#endregion
}
