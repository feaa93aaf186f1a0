/*
 * Shows one stage button in the Event09 stage list. SetActive stores the stage and two callbacks,
 * renames the object with its index and requests the button image. Once the texture is set, the
 * labels and cost display are filled and the owner's layout callback runs; a press passes the
 * stage back to the owner.
 */
using System;
using UnityEngine;

public class Event09_StageButton : common_Controller
{
    public const string PREFAB_NAME = "Event09_StageButton";
    
	public UITexture buttonTexture;
	public UILabel stageNameLabel;
	public GameObject firstChallengeClearIcon;

    public GameObject consumeStaminaObject;
    public UILabel useHeartLabel;

    public GameObject consumeSoundollObject;
    public UILabel useSoundollLabel;

    public GameObject consumeObject;

	public ReleaseEventStageInfo releaseEventStageInfo { get; private set;}

    EventBannerInfo eventBannerInfo;
    Action<ReleaseEventStageInfo> callbackStageInfo;
    Action callbackGetImageEnd;

    public void SetActive(int in_index, ReleaseEventStageInfo in_stage, EventBannerInfo in_eventBannerInfo,
        Action<ReleaseEventStageInfo> in_callbackStageInfo, Action in_callbackGetImageEnd )
    {
		releaseEventStageInfo = in_stage;
        this.eventBannerInfo = in_eventBannerInfo;
        callbackStageInfo = in_callbackStageInfo;
        callbackGetImageEnd = in_callbackGetImageEnd;

        // Appends the index padded to four digits, so index 7 adds 0007.
        gameObject.name += in_index.ToString().PadLeft(4, '0');

		GetButtonTexture ();
    }

	private void GetButtonTexture()
    {
		// Pads the image id to three digits, so id 5 requests event_stage_button_005.png.
		var imageFileName = "event_stage_button_" + releaseEventStageInfo.image_id.ToString().PadLeft(3, '0') + ".png";
        getImageData ( eventBannerInfo.GetFilePath(), imageFileName, eventBannerInfo.version_id );
    }

    public override void setImageData(Texture2D img)
    {
    	buttonTexture.gameObject.SetActive(true);
    	buttonTexture.mainTexture = img;
    	buttonTexture.MakePixelPerfect();

        // Stage labels are filled only after the texture is set, and the owner's callback runs
        // after that.
        SetStage();

        if (callbackGetImageEnd != null)
        {
            callbackGetImageEnd();
        }
    }

    private void SetStage()
    {
        stageNameLabel.text = releaseEventStageInfo.name;

        firstChallengeClearIcon.SetActive(releaseEventStageInfo.firstChallengeClear_flag);
		// For a cleared first challenge, the cost display moves to local Y 15.
		if (releaseEventStageInfo.firstChallengeClear_flag)
		{
            var localPos = consumeObject.transform.localPosition;
            localPos.y = 15;
            consumeObject.transform.localPosition = localPos;
		}

        SetConsumeObject();
    }

    void SetConsumeObject()
    {
        // Shows either the heart cost or the other currency cost; any other stamina_type leaves
        // both objects unchanged. N0 adds digit grouping, so 1500 shows as -1,500 under an
        // English-style culture.
        if (releaseEventStageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART)
        {
            consumeStaminaObject.SetActive(true);
            consumeSoundollObject.SetActive(false);
            useHeartLabel.text = "-" + releaseEventStageInfo.use_stamina.ToString();
        }
        else if (releaseEventStageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL)
        {
            consumeStaminaObject.SetActive(false);
            consumeSoundollObject.SetActive(true);
            useSoundollLabel.text = "-" + releaseEventStageInfo.use_stamina.ToString("N0");
        }
    }

	void OnPushButton()
	{
        if (callbackStageInfo != null)
        {
            callbackStageInfo(releaseEventStageInfo);
        }
	}
}
