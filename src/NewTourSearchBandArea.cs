/*
 * Lists the places where the searched band performs and lets the player pick one as the
 * destination. Activation resets earlier results and starts a coroutine that requests the places,
 * then waits for a flag that the callback sets. It builds one button per place under a grid, and
 * each button reports the player's choice back through OnSelectArea.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 *  ロケーション検索一覧画面.
 */
public class NewTourSearchBandArea : NewTourPageBase, INewTourAreaButton
{

    public const string PREFAB_NAME = "NewTourSearchBandArea";

	//-----------------------------------
	// member

	/// アクティブ化時に呼び出す通信クラス.

	public GetNewTourSearchBandAreaData	getSearchBandArea;

	/// 楽団ロゴ.

	public UISprite						spriteBandLogo;
	
	/// 出演キャラクター.

	public quest_MakeCharaItems			bandCharacter;
	
	/// ロケーションボタン配置親.

	public GameObject					objectParentAreaButton;
	
	/// 楽団名テキスト.

	public UILabel						labelBaneName;

    /// 検索結果なしメッセージ.

    public UILabel                      labelSearchMessage;
	//-----------------------------------
	// implement

	/// 楽団出演場所リスト.

	List<NewTourAreaInfo>				bandAreaList;

	/// 楽団情報取得完了フラグ.

	bool								isGetBandAreaEnd = false;

	//-----------------------------------
	// public function

	/**
	 *  アクティブ化.
	 */
	public override void SetActive( PageSequencerBase in_sequencer )
	{
		base.SetActive( in_sequencer );

		NewTourSequencer tourSequencer = GetTourSequencer();

		// キャラクター.

		bandCharacter.setActive( tourSequencer.searchBandInfo.id,true );

		// 楽団テキスト.

		labelBaneName.text = tourSequencer.searchBandInfo.name;

        // 検索エリア情報クリア

        bandAreaList = new List<NewTourAreaInfo>();

        // Reset before the request starts so the coroutine waits for this activation's callback
        // instead of passing at once on a true left from an earlier visit.
        isGetBandAreaEnd = false;
		
		StartCoroutine( "GetSearchBandArea" );
	}
	
	//-----------------------------------
	// private function
	
	/**
	 *  検索楽団情報取得.
	 */
	private IEnumerator GetSearchBandArea()
	{
		NewTourSequencer tourSequencer = GetTourSequencer();
		
		// 出演場所情報を取得.

		getSearchBandArea.GetBandAreaData( OnGetBandAreaFinished, tourSequencer.searchBandInfo.id );
		
		// Polls once per frame until OnGetBandAreaFinished has stored the list.
		while(  isGetBandAreaEnd == false )
		{
			yield return null;
		}
		
		// ロケーションボタンの生成

		int index = 0;

		foreach( NewTourAreaInfo bandAreaInfo in bandAreaList )
		{
			GameObject areaButtonObject = InstantiateObjects( "Prefabs/NewTour/", "NewTourAreaButton",objectParentAreaButton );
			// Zero-padded index prefix keeps names in list order when sorted, e.g. index 3 gives
			// "03_AreaButton".
			areaButtonObject.name = index.ToString().PadLeft(2,'0') + "_AreaButton";
			
			// ボタンに情報を挿入.
			NewTourAreaButton areaButton = areaButtonObject.GetComponent<NewTourAreaButton>();
			areaButton.SetActive( this, bandAreaInfo ,false );
		
			index++;
		}

		UIGrid grid = objectParentAreaButton.GetComponent<UIGrid>();
		if( grid != null )
		{
			grid.Reposition();
		}

        // The message shows only when the list is empty, and then no buttons were built.
        labelSearchMessage.gameObject.SetActive(bandAreaList.Count == 0);
    }
	
	/**
	 *  楽団出演場所情報取得完了.
	 */
	private void OnGetBandAreaFinished( List<NewTourAreaInfo> in_bandAreaList )
	{
		bandAreaList = in_bandAreaList;

		isGetBandAreaEnd = true;
	}

	/**
	 *  ロケーション選択通知.
	 */
	public void OnSelectArea( NewTourAreaInfo in_areaInfo )
	{
		NewTourSequencer tourSequencer = GetTourSequencer();
		
		// The spot is forced on the sequencer first, then both ids are stored before moving on to
		// the area action step.
		tourSequencer.ForceSelectSpot( in_areaInfo.spot_id );

		// 行き先設定.

		tourSequencer.selectSpotId		= in_areaInfo.spot_id;
		tourSequencer.selectAreaId		= in_areaInfo.id;

		pageSequencer.NextSequence( (int)NewTourSequencer.NextSequenceType.ToAreaAction );
	}

}
