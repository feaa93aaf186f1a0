/*
 * Stage select page that lists only the stage of the selected panel piece, plus the top banner and
 * time limit. imageLoadState records which image request is pending, so setImageData knows where
 * the image belongs.
 */
using System;
using UnityEngine;

public class Event05_StageSelect : ReleaseEventStageSelect
{
	private enum ImageLoadState
	{
		NONE,
		TOP_BANNER
	}

	public const string PREFAB_NAME = "Event05_StageSelect";

	private Event05_StageSelect.ImageLoadState imageLoadState;

	public UITexture textureTopBanner;

	public UILabel labelTimeLimit;

	public override void SetActive(PageSequencerBase in_pageSequencer)
	{
		base.SetActive(in_pageSequencer);
		GetImageStart(Event05_StageSelect.ImageLoadState.TOP_BANNER);
		labelTimeLimit.text = eventInfo.GetTimeLimitText();
	}

	private void GetImageStart(Event05_StageSelect.ImageLoadState in_state)
	{
		imageLoadState = in_state;
		switch (imageLoadState)
		{
		case Event05_StageSelect.ImageLoadState.TOP_BANNER:
			getImageData("Images/Event/TopBanner/", eventInfo.top_img_url, eventBannerInfo.version_id);
			break;
        case Event05_StageSelect.ImageLoadState.NONE:
            break;
        }
	}

	protected override void CreateStageObjects()
	{
		// Server time is local time plus the stored offset.
		DateTime systemServerTime = DateTime.Now.Add(UserData.seaver_date_diff);
		int num = 0;
		Event05_PageController event05_PageController = sequencer as Event05_PageController;
		ReleaseEventStageInfo stageInfo = event05_PageController.selectPanelPieceInfo.stageInfo;
		// The button is created only if the stage is on display at server time and passes
		// CheckStageData, so the index is 0 and at most one button exists. The grid is
		// repositioned either way.
		if (stageInfo.StageOnDisplay(systemServerTime) && CheckStageData(stageInfo))
		{
			GameObject gameObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventQuestButton", parentStage);
			EventQuestButton component = gameObject.GetComponent<EventQuestButton>();
			component.SetActive(this, eventInfo, num, jacketAtlas, eventType, stageInfo, null);
			num++;
		}
		StartCoroutine(GridReposition());
	}

	public override void setImageData(Texture2D img)
	{
		switch (imageLoadState)
		{
		case Event05_StageSelect.ImageLoadState.TOP_BANNER:
			textureTopBanner.mainTexture = img;
			textureTopBanner.MakePixelPerfect();
			// The state goes back to NONE, so an image arriving afterwards is ignored.
			imageLoadState = Event05_StageSelect.ImageLoadState.NONE;
			break;
        case Event05_StageSelect.ImageLoadState.NONE:
            break;
        }
	}
}
