/*
 * Fetches the player's visit lists and shows them as rows under three tabs. SetActive hides the
 * modal and requests the data. The success callback turns each non-empty FriendList, LikeList and
 * MyLikeList into visitList entries keyed by tab and reads three counts, after which ConnectFinish
 * shows the modal on the friend tab. Each tab switch destroys the current rows, builds one row per
 * entry and restyles the tab buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomVisitModal : ModalController
{
	public Transform parentDataViews;

	RoomContext context;
	/// <summary>
	/// Only the success callback fills this. A tab whose list was missing or empty gets no key, and
	/// SetAppearList then builds no rows for it.
	/// </summary>
	private Dictionary<RoomDefine.VISIT_TAB, List<VisitBarData>> visitList = new Dictionary<RoomDefine.VISIT_TAB, List<VisitBarData>>();

	[SerializeField] private UILabel txtDo69;
	[SerializeField] private UILabel txt69ed;
	[SerializeField] private UILabel txtTotal69;

	/// <summary>
	/// Shown by ConnectFinish; each keeps its previous value, 0 at first, unless the response has
	/// CountList.
	/// </summary>
	private int total_count;
	private int like_count;
	private int my_like_count;
	private int randUuserId;

	public UITable tableTabButton;
	
	public GameObject objectParentAppearBromide;
	
	[SerializeField] private UIScrollBar scrollItemScrollBar;
	
	[Header("--タブボタン情報--------")]
	public TabButton[] tabButton;	
	
	[Header("--タブのアクティブ時--------")]
	// ボタンタブ背景色(アクティブ時)
	[SerializeField] private Color colorTabActive;
	// ボタンタブスプライト名(アクティブ時)
	[SerializeField] private string spriteTabActiveName;
	
	[Header("--タブの非アクティブ時--------")]
	// ボタンタブ背景色(非アクティブ時)
	[SerializeField] private Color colorTabDisable;
	// ボタンタブスプライト名(非アクティブ時)
	[SerializeField] private string spriteTabDisableName;
		
	private UITable gridBromideList;
	private List<GachaProbabilityBromideInfo> appearBromideList;

	
	public void SetActive(RoomContext in_context)
	{
		context = in_context;
		// Stays hidden until ConnectFinish runs after the response arrives.
		base.gameObject.SetActive(false);
		context.roomConnect.GetVisitList( GetVisitLiseSuccessedCallBack, null,null );
	}

	void GetVisitLiseSuccessedCallBack( AppData appdata, int statusobj )
	{
		// Friend user ids collected here let the like lists read afterwards flag entries from
		// friends, so FriendList must be read first.
		List<long> firendlist = new List<long>();
		
		if( UtilAppData.ContentsKeys( appdata, "list" ) )
		{
			if( appdata.ContainsKey( "list" ) )
			{
				var list = appdata["list"];
				if( list.ContainsKey( "FriendList" ) )
				{
					if( list["FriendList"].Count > 0 )
					{
						List<VisitBarData> FriendList = new List<VisitBarData>();
						foreach(AppData friendlist in list["FriendList"])
						{
							VisitBarData data = new VisitBarData( friendlist );
							firendlist.Add( data.user_id );
							data.SetFriend( true );
							FriendList.Add( data );
						}
						visitList.Add( RoomDefine.VISIT_TAB.FRIEND, FriendList );
					}
				}
				if( list.ContainsKey( "LikeList" ) )
				{
					if( list["LikeList"].Count > 0 )
					{
						List<VisitBarData> LikeList = new List<VisitBarData>();
						foreach(AppData likelist in list["LikeList"])
						{
							VisitBarData data = new VisitBarData( likelist );
							// An entry whose user id was also in FriendList gets is_friend set to
							// true; any other entry keeps what VisitBarData parsed.
							if( firendlist.Contains( data.user_id ) ) data.SetFriend( true );
							LikeList.Add( data );
						}
						visitList.Add( RoomDefine.VISIT_TAB.FROM_LIKE, LikeList );
					}
				}
				if( list.ContainsKey( "MyLikeList" ) )
				{
					if( list["MyLikeList"].Count > 0 )
					{
						List<VisitBarData> MyLikeList = new List<VisitBarData>();
						foreach(AppData mylikelist in list["MyLikeList"])
						{
							VisitBarData data = new VisitBarData( mylikelist );
							if( firendlist.Contains( data.user_id ) ) data.SetFriend( true );
							MyLikeList.Add( data );
						}
						visitList.Add( RoomDefine.VISIT_TAB.TO_LIKE, MyLikeList );
					}
				}
				if( list.ContainsKey( "CountList" ) )
				{
					total_count = (int)list["CountList"]["total_count"];
					like_count = (int)list["CountList"]["like_count"];
					my_like_count = (int)list["CountList"]["my_like_count"];
				}
			}
		}
		// Runs whether or not "list" was present, so the modal still opens, with empty tabs if
		// nothing was parsed.
		ConnectFinish();
	}

	private void ConnectFinish()
	{
		
		gridBromideList = objectParentAppearBromide.GetComponent<UITable>();
		base.gameObject.SetActive( true );
		GetListData( RoomDefine.VISIT_TAB.FRIEND );
		onModal_Appear( false );
		txtDo69.text = my_like_count.ToString();
		txt69ed.text = like_count.ToString();
		txtTotal69.text = total_count.ToString();
	}

	void OnVisitBtn(long userId)
	{
		context.Visit( userId );
		base.HideModal();
	}


	// ボタンのコールバック
	public void OnSetDisplayFriend()
	{
		GetListData(RoomDefine.VISIT_TAB.FRIEND);
	}
	
	public void OnSetDisplayToLike()
	{
		GetListData(RoomDefine.VISIT_TAB.TO_LIKE);
	}

	public void OnSetDisplayFromLike()
	{
		GetListData(RoomDefine.VISIT_TAB.FROM_LIKE);
	}
	
	public void OnCloseButton()
	{
		base.HideModal();
	}
	
	private void GetListData(RoomDefine.VISIT_TAB in_tab)
	{
		SetAppearList(in_tab);
		SetBromideListSwitchButton(in_tab);
	}
	
	// 訪問先一覧を表示
	protected void SetAppearList( RoomDefine.VISIT_TAB in_tab )
	{
//		ブロマイドを削除
		while( objectParentAppearBromide.transform.childCount > 0 )
		{
			var obj = objectParentAppearBromide.transform.GetChild( 0 );

			obj.localScale = Vector3.zero;
			// Detaching is what lowers childCount, so the loop ends even if the actual destruction
			// happens later.
			obj.parent = null;
			Utility.DestroyObj( obj.gameObject );
		}
		if( visitList.Count > 0 && visitList.ContainsKey( in_tab ) )
		{
			foreach(var visitlist in visitList[in_tab])
			{
				RoomVisitDataView fcomp = PrefabBehaviour.Load<RoomVisitDataView>("Prefabs/Room/Modal/Visit/RoomVisitDataView", parentDataViews);
				fcomp.SetActive( visitlist, OnVisitBtn );
			}
		}
		
		// リストを再計算
		if( null != gridBromideList )
		{
			// Skipped when objectParentAppearBromide has no UITable.
			gridBromideList.Reposition();
		}
		
		// スクロールバーの表示位置を調整
		scrollItemScrollBar.scrollValue = 0f;
	}
	
	
	
//	 タブ切り替えボタンを制御(ボタン背景色、名前表示の制御)
	private void SetBromideListSwitchButton( RoomDefine.VISIT_TAB in_activeTab )
	{
		// The selected tab's button gets its collider disabled, so it can't be pressed again,
		// along with the active colour and sprite. Every other button is re-enabled with the
		// inactive look.
		foreach( var tabbutton in tabButton )
		{
			if( in_activeTab == tabbutton.visitTab )
			{
				tabbutton.SetData( false, colorTabActive, spriteTabActiveName );
			}
			else
			{
				tabbutton.SetData( true, colorTabDisable, spriteTabDisableName );
			}
		}
		
		
	}
	
	[Serializable]
	public class TabButton
	{
		public RoomDefine.VISIT_TAB visitTab;
		public Transform transformButton;
		public UISprite spriteButton;
		public UILabel spriteButtonLabel;

		public void SetData(bool in_enabled, Color in_colorTabActive, string in_name)
		{
			transformButton.GetComponent<Collider>().enabled = in_enabled;
			spriteButtonLabel.color = in_colorTabActive;
			spriteButton.spriteName = in_name;
		}
	}
}
