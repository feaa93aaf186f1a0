/*
 * Builds the piece grid for one bingo sheet and then plays a chained sequence of animations: each
 * newly opened piece in turn, then each newly cleared line, then a sheet-complete animation if the
 * sheet is complete. Each step passes a method of this class as the completion callback, so
 * PieceOpenAnimation and LineAnimation call back into themselves until their counter reaches the
 * list size, then reset the counter and move to the next stage. While the chain runs, animFlg
 * blocks piece and reward presses and piece button scaling is turned off. After completion the
 * latest sheet is fetched through ObjectManager.Instance.BingoRoot and fed back into SetActive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BingoControllerMain : common_Controller
{
	public Transform t_pieceParent;
	
	private List<GameObject> pieceObjectList;
	private Dictionary<int, CreateBingoPiece> newOpenPieceList;
	private List<int> newOpenPieceIDs;
	private List<int> newClearLineList;
	
	private int endEffectPieceCount;
	private int endEffectLineCount;
	
	private BingoLineAnimator lineAnimator;
	private BingoSheetAnimator sheetAnimator;
	
	
	public UILabel bingoTitleLabel;
	
	private BingoSheetInfo sheet;
	
	public BingoShachoAnimator shachoAnimator;
	
	public GameObject completeObject;
	public GameObject rewardButtonObject;

	
	public GameObject curtainObject;
	
	/// <summary>
	/// Set only when SetActive receives a null sheet; it decides whether the curtain object is
	/// shown.
	/// </summary>
	private bool allSheetComplete;
	/// <summary>
	/// True while the open, line or complete animation chain runs; OnPushPieceButton and
	/// OnPushRewardButton return early while it is set.
	/// </summary>
	private bool animFlg;
	
	private int mainSheetID;
	
	
	/// <summary>
	/// A null sheet means no sheet is left, and the all-clear state is shown. Children are
	/// destroyed first, so calling this again after a reload rebuilds the grid instead of stacking
	/// a second set of pieces.
	/// </summary>
	public void SetActive(BingoSheetInfo sheet)
	{
		this.sheet = sheet;
		
		DestroyAllChildren(this.t_pieceParent);
		
		if(this.sheet == null)
		{
			this.allSheetComplete = true;
			this.rewardButtonObject.SetActive(false);
			this.shachoAnimator.SetAllClearText();
		}
		else
		{
			this.mainSheetID = this.sheet.sheet_id;
			this.shachoAnimator.SetShachoDefaultText();
			this.CreateBingoSheet();
		}
		
		this.curtainObject.SetActive(this.allSheetComplete);
	}
	
	private void CreateBingoSheet()
	{
		Messages.DebugLog("CreteBingoSheet");
		
		this.newOpenPieceList = new Dictionary<int, CreateBingoPiece>();
		
		this.pieceObjectList = new List<GameObject>();
		
		this.bingoTitleLabel.text = "MISSION BINGO " + this.mainSheetID;
		
		Dictionary<int, BingoPieceRewardInfo> pieceRewardList = this.sheet.sheetReward.pieceRewardList;
		
		// One piece prefab is created per sheet entry. A piece with no entry in pieceRewardList
		// gets a freshly constructed BingoPieceRewardInfo instead of failing the lookup.
		foreach (KeyValuePair<int, BingoPieceInfo> bingo in this.sheet.pieceList)
		{
			BingoPieceInfo pieceInfo = bingo.Value;
			
			GameObject piece = this.InstantiateObjects("Prefabs/12_BingoITems/", "BingoPiece", this.t_pieceParent.gameObject);
			
			this.pieceObjectList.Add(piece);
			
			CreateBingoPiece script = piece.GetComponent<CreateBingoPiece>();
			
			BingoPieceRewardInfo pr = new BingoPieceRewardInfo();
			
			if(pieceRewardList.ContainsKey(bingo.Key))
			{
				pr = pieceRewardList[bingo.Key];
			}
			
			script.SetActive(pieceInfo, pr, this.OnPushPieceButton);
			
			// Newly opened pieces are queued by pieceIndex for the open animation; Dictionary.Add
			// throws if two pieces share an index.
			if(pieceInfo.newOpened)
			{
				this.newOpenPieceList.Add(pieceInfo.pieceIndex, script);
				pieceInfo.SetPlayEndEffectStatus();
			}
		}
		
		UIGrid t_pieceGrid = this.t_pieceParent.GetComponent<UIGrid>();
		
		StartCoroutine(wait_reposition(t_pieceParent.gameObject));
		
		// This must run after every piece script exists, because the animation chain drives the
		// scripts stored in newOpenPieceList.
		this.UpdatePiecesStatus();
	}	
	
	private void OnPushPieceButton(int pieceIndex, int sceneIndex, BingoPieceRewardInfo pieceReward)
	{
		if(this.animFlg) return;
		
		// Only pieces that are neither opened nor newly opened open the detail modal.
		if(this.sheet.pieceList[pieceIndex].opened || this.sheet.pieceList[pieceIndex].newOpened) return;
		
		GameObject bingoPieceModal = this.InstantiateObjects("Prefabs/12_BingoITems/", "121_pieceModal", this.gameObject);
		
		BingoPieceModal modalScript = bingoPieceModal.GetComponent<BingoPieceModal>();
		
		modalScript.SetActive(sceneIndex, pieceReward);
	}
	
	private void UpdatePiecesStatus()
	{
		Messages.DebugLog("UpdatePieceStatus");
		
		// With no newly opened piece nothing further runs, so the line check and the complete
		// animation happen only after at least one piece opens.
		if(this.newOpenPieceList.Count > 0)
		{
			Messages.DebugLog("new open piece exist");
			this.animFlg = true;
			this.SetButtonScaleEnabled(!this.animFlg);
			
			// The keys are copied into a list so that the pieces can be reached by position
			// through endEffectPieceCount.
			this.newOpenPieceIDs = new List<int>();
			
			foreach (KeyValuePair<int, CreateBingoPiece> np in this.newOpenPieceList)
			{
				this.newOpenPieceIDs.Add(np.Key);
			}
			
			this.PieceOpenAnimation();
		}
		
	}
	
	private void PieceOpenAnimation()
	{
		Messages.DebugLog("PieceOpenAnimation");
		
		// With two new pieces, the first call starts piece 0 and sets the count to 1. Its callback
		// starts piece 1 and sets the count to 2. The next callback finds 2 not below 2, resets
		// the count to 0 and moves on to CheckBingoLine.
		if(this.endEffectPieceCount < this.newOpenPieceList.Count)
		{
			CreateBingoPiece script = this.newOpenPieceList[this.newOpenPieceIDs[this.endEffectPieceCount]];
			script.StartAnimation(this.SetShachoText, this.PieceOpenAnimation);
			this.endEffectPieceCount ++;
		}
		else
		{
			this.endEffectPieceCount = 0;
			this.CheckBingoLine();
		}
	}
	
	public void SetShachoText(string get_item_name)
	{
		this.shachoAnimator.StartFukidachiChange(get_item_name);
	}
	
	private void CheckBingoLine()
	{
		Messages.DebugLog("CheckBingoLine");
		Messages.DebugLog("this.mainSheetID = " + this.mainSheetID);
		
		this.newClearLineList = new List<int>();
		
		// Only lines whose status is 1 are animated; BingoReward treats status 2 as cleared.
		foreach(KeyValuePair<int, int> bl in this.sheet.lineStatus)
		{
			if(bl.Value == 1)
			{
				this.newClearLineList.Add(bl.Key);
			}
		}
		
		// With no new lines the buttons are unlocked here, but LineAnimation still runs so that a
		// complete sheet can still play its animation.
		if(this.newClearLineList.Count == 0)
		{
			this.animFlg = false;
			this.SetButtonScaleEnabled(!this.animFlg);
		}
		
		this.LineAnimation();
	}
	
	private void LineAnimation()
	{
		string set_item_name = String.Empty;
		
		// Chained in the same way as the piece animations: the line animator calls LineAnimation
		// again when it ends, and the line reward's item name is handed to the animator and to the
		// speech text.
		if(this.endEffectLineCount < this.newClearLineList.Count)
		{
			int lineNum = this.newClearLineList[this.endEffectLineCount];
			
			set_item_name = this.sheet.sheetReward.lineRewardList[lineNum].item_name;
			
			GameObject lineObject = this.InstantiateObjects("Prefabs/12_BingoITems/", "lineObject", this.gameObject);
		
			this.lineAnimator = lineObject.GetComponent<BingoLineAnimator>();
			
			this.lineAnimator.SetActive(lineNum, set_item_name, this.GetBaseLinePos(lineNum), this.LineAnimation, this.SetShachoText);
			
			this.endEffectLineCount ++;
		}
		else
		{
			this.endEffectLineCount = 0;
			
			// Key 0 of lineRewardList is read as the sheet-complete reward here, as it is in
			// BingoReward.
			if(this.sheet.IsSheetComplete())
			{
				Messages.DebugLog("BINGO SHEET COMPLETE!!!!");
				
				set_item_name = this.sheet.sheetReward.lineRewardList[0].item_name;
				
				this.completeObject.SetActive(true);
				
				this.sheetAnimator = this.completeObject.GetComponent<BingoSheetAnimator>();
				
				this.sheetAnimator.SetActive(set_item_name, this.SetShachoText, this.EndSheetCompleteAnimation);
			}
			else
			{
				this.animFlg = false;
				
				this.SetButtonScaleEnabled(!this.animFlg);
			}
		}
	}
	
	/// <summary>
	/// The lock is released before the reload, so the rebuilt sheet accepts presses at once.
	/// </summary>
	private void EndSheetCompleteAnimation()
	{
		//コンプリートし次第最新の情報でリロードする
		this.animFlg = false;
		
		this.SetButtonScaleEnabled(!this.animFlg);
		
		this.GetLatestBingoSheet();
	}
	
	private void GetLatestBingoSheet()
	{
		ObjectManager.Instance.BingoRoot.GetLatestBingoInfo(SetEndLatestBingoInfo);
	}
	
	private void SetEndLatestBingoInfo()
	{
		this.sheet = ObjectManager.Instance.BingoRoot.GetLatestBingoSheet();
		
		bool btnActive = this.sheet != null;
		
		// completeObject stays shown only when no further sheet exists.
		this.completeObject.SetActive(!btnActive);
		
		ObjectManager.Instance.BingoRoot.SetActiveSheet(this.sheet);
		
		this.SetActive(this.sheet);
	}
	
	private Vector3 GetBaseLinePos(int lineNumber)
	{
		Vector3 pos = Vector3.zero;
		
		if(lineNumber >= this.pieceObjectList.Count) return Vector3.zero;
		
		switch(lineNumber)
		{
		case 1:
			pos = pieceObjectList[1].transform.position;
			break;
		case 4:
			pos = pieceObjectList[3].transform.position;
			break;
		case 2:
		case 5:
		case 7:
		case 8:
			pos = pieceObjectList[4].transform.position;
			break;
		case 6:
			pos = pieceObjectList[5].transform.position;
			break;
		case 3:
			pos = pieceObjectList[7].transform.position;
			break;
		default:
			break;
		}
		
		return pos;
	}
	
	// onPushButton
	void OnPushRewardButton() {
		if(this.animFlg) return;
		
		ObjectManager.Instance.BingoRoot.OnPushReward();
	}
	
	// ピースボタンのスケールモーションの有効無効
	private void SetButtonScaleEnabled(bool enabled)
	{
		// Walks only the direct children of the piece parent and skips any child without a
		// CreateBingoPiece.
		foreach (Transform trans_card in t_pieceParent) {
			if (trans_card.GetComponent<CreateBingoPiece >() != null) {
				CreateBingoPiece script_sozaiIcon = trans_card.GetComponent<CreateBingoPiece>();
				script_sozaiIcon.SetButtonScaleEnabled(enabled);
			}
		}
	}
}
