/*
 * Area selection page for the chosen spot. It copies the spot's areas and creates one button per
 * open area, highest sort_id first, then lays out the grid. Choosing an area stores its id and
 * advances to stage selection. During the tutorial, dragging is off and the buttons are told so.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSelectArea : NewTourPageBase, INewTourAreaButton {

	public const string PREFAB_NAME = "NewTourSelectArea";

	public UIDraggablePanel draggablePanel;		// スクロール.
	public GameObject objectParentAreaButton;	// エリア選択ボタンのグリッド.
	public UILabel labelSpotName;				// スポット名

	private bool isTutorial = false;			// チュートリアル中か.

	/**
	 * チュートリアル.
	 */
	protected override void Tutorial() {
		// Tutorial runs inside base.SetActive, before the button loop below, so isTutorial is
		// already set when buttons are made.
		draggablePanel.enabled = false;
		isTutorial = true;
	}

	/**
	 * ページ開始.
	 */
	public override void SetActive(PageSequencerBase in_sequencer){
		base.SetActive(in_sequencer);

		// スポット名を設定.
		NewTourSequencer sequencer = GetTourSequencer();
		NewTourSpotInfo info = sequencer.tourInfo[sequencer.selectSpotId];
		// The areas are copied so that removing entries here leaves the sequencer's data
		// unchanged.
		Dictionary<int, NewTourAreaInfo> areaList = new Dictionary<int, NewTourAreaInfo>(info.areaList);
		labelSpotName.text = info.name;

		// エリア選択ボタンを作る.
		int buttonNo = 0;
		// Each pass takes the remaining area with the highest sort_id; the first one found wins a
		// tie. For example, sort_ids 1, 3, 2 produce buttons in the order 3, 2, 1. The lookup by
		// area id assumes dictionary keys equal area ids.
		while( 0 < areaList.Count){
			int sortId = 0;
			int sortIndex = -1;

			foreach (KeyValuePair<int, NewTourAreaInfo> value in areaList) {
				if (sortIndex == -1 || sortId < value.Value.sort_id) {
					sortId = value.Value.sort_id;
					sortIndex = value.Value.id;
				}
			}
			if( sortIndex == -1){
				break;
			}
			NewTourAreaInfo areaInfo = areaList[sortIndex];
			areaList.Remove(sortIndex);
			// Closed areas are removed but get no button, so buttonNo counts only the buttons
			// created, giving names like "00_AreaButton".
			if( areaInfo.isOpen == true){
				GameObject obj = InstantiateObjects("Prefabs/NewTour/", "NewTourAreaButton", objectParentAreaButton);
				obj.name = buttonNo.ToString().PadLeft(2, '0') + "_AreaButton";
				NewTourAreaButton button = obj.GetComponent<NewTourAreaButton>();
				button.SetActive(this, areaInfo, this.isTutorial);
				buttonNo++;
			}
		}
		
		// エリア選択ボタンをソートする
		UIGrid grid = objectParentAreaButton.GetComponent<UIGrid>();
		grid.Reposition();
	}

	/**
	 * エリアを選択した.
	 */
	public void OnSelectArea( NewTourAreaInfo in_areaInfo){
		GetTourSequencer().selectAreaId = in_areaInfo.id;
		this.pageSequencer.NextSequence((int)NewTourController.TourPage.SELECT_STAGE);
	}
}
