/*
 * Confirmation modal for a stage. SetActive shows the stage name and its stamina cost, then opens
 * the modal. OK runs its callback at most once per SetActive and closes. Close runs the cancel
 * callback and closes. checkEnd is called every frame.
 */
using UnityEngine;
using System;

/// <summary>.
/// ルーレット確認モーダル.
/// </summary>
public class Event09_CheckRouletteModal : common_Controller
{
	public new const string PREFAB_NAME = "Event09_CheckRouletteModal";

    public UILabel stageNameLabel = null;
    public GameObject consumeHeartObject = null;
    public UILabel useHeartLabel = null;
    public GameObject consumeSoundollObject = null;
    public UILabel useSoundollLabel = null;

    private bool enterFlg = false;

    private ReleaseEventStageInfo releaseEventStageInfo;
    private Action callbackOK = null;

    private Action callbackCancel = null;

		
	// Update is called once per frame
	void Update () {
        checkEnd();
	}
        
	/// <summary>
	/// 変数の初期化を行う.
	/// </summary>
	public void SetActive(ReleaseEventStageInfo in_releaseEventStageInfo, Action in_callbackOK, Action in_callbackCancel)
    {
        releaseEventStageInfo = in_releaseEventStageInfo;
        callbackOK = in_callbackOK;
        callbackCancel = in_callbackCancel;
        // Reset so each opening accepts one OK.
        enterFlg = false;

        stageNameLabel.text = releaseEventStageInfo.name;

        SetConsumeObject();

		onModal_Appear();
	}

    private void SetConsumeObject()
    {
        // Shows only the icon for the stage's stamina type. Any other type leaves both objects
        // unchanged.
        if (releaseEventStageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_SOUNDOLL)
        {
            consumeSoundollObject.SetActive(true);
            consumeHeartObject.SetActive(false);

            // Shown as a negative cost; for example, use_stamina 5 displays "-5".
            useSoundollLabel.text = "-" + releaseEventStageInfo.use_stamina.ToString();
        }
        else if (releaseEventStageInfo.stamina_type == ReleaseEventStageInfo.STAMINA_TYPE_HEART)
        {
            consumeSoundollObject.SetActive(false);
            consumeHeartObject.SetActive(true);

            useHeartLabel.text = "-" + releaseEventStageInfo.use_stamina.ToString();
        }
    }

    private void OnOKButton()
    {
        if (enterFlg)
        {
            return;
        }
        // Set before the callback, so repeated taps while the modal is closing do nothing.
        enterFlg = true;

        if (callbackOK != null)
        {
            callbackOK();
        }
        onModal_Hide();
    }

    private void OnCloseButton()
    {
        // Unlike OK, Close has no repeat guard.
        if (callbackCancel != null)
        {
            callbackCancel();
        }
        onModal_Hide();
    }

}
