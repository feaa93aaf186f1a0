/*
 * Panel home page: it puts the update button under the reward image, and the button either reloads
 * the event top or, if the event has closed, shows the ended popup. A tapped panel piece is
 * checked for playability and then routed to stage select or support select.
 */
using UnityEngine;

public class Event05_PanelHome : Event05_HomeBase
{
	public const string PREFAB_NAME = "Event05_PanelHome";

	public GameObject objectUpdateButton;

	public override void SetActive(PageSequencerBase in_pageSequencer)
	{
		base.SetActive(in_pageSequencer);
	}

	protected override void CreatePanelFinished()
	{
		base.CreatePanelFinished();
		// The button sits 10 units below the reward texture's height; a 200-pixel-high texture
		// gives y = -210.
		objectUpdateButton.transform.localPosition = new Vector2(0f, -(texturePanelRewardItem.mainTexture.height + 10f));
	}

	private void OnUpdateButton()
	{
		if (eventInfo.IsEventClose())
		{
			sequencer.OnEventEnded();
		}
		else
		{
			sequencer.OnTopOpenReload();
		}
	}

	public override void OnPlayPanelPiece(EventPanelPieceData in_panelPiece)
	{
		if (eventInfo.IsEventClose())
		{
			sequencer.OnEventEnded();
			return;
		}
		// 1 proceeds. -1 shows a popup that opens the heart recovery modal. -2 shows a popup only.
		// Any other value does nothing.
		switch (in_panelPiece.stageInfo.IsStagePlayOK())
		{
		case 1:
		{
			int pageId = (int)Event05_PageController.PageType.SELECT_STAGE;
			if (in_panelPiece.IsUseRoulette())
			{
				pageId = (int)Event05_PageController.PageType.SELECT_SUPPORT;
			}
			// The piece is stored on the controller before moving on, because the next pages read
			// selectPanelPieceInfo.
			Event05_PageController event05_PageController = sequencer as Event05_PageController;
			event05_PageController.selectPanelPieceInfo = in_panelPiece;
			pageSequencer.NextSequence(pageId);
			break;
		}
		case -1:
			popErrorWindow("ハートが足りません\nハートを回復する必要があります", OnHeartEmpty);
			break;
		case -2:
			popErrorWindow("サウンドルが足りません");
			break;
		}
	}

	private void OnHeartEmpty()
	{
		Messages.DebugLog("recvOK_Message  HEART_EMPTY");
		GameObject gameObject = InstantiateObjects("Prefabs/3_ShopItems/", "302_1HeartCureModal", ObjectManager.Instance.MainAnchor);
		HeartCure component = gameObject.GetComponent<HeartCure>();
		component.SetActive(true);
	}
}
