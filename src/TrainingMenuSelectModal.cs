/*
 * A modal that offers training or evolution for one band. SetActive fills it in, shows it and
 * animates it in. Each button calls its callback and then hides the modal, and Update deactivates
 * the object once the hide animation ends.
 */
using UnityEngine;

public class TrainingMenuSelectModal : common_Controller
{
    public UIWidget[] bandEvolutionSprite;

    System.Action <BandInfo> callBackTraining;
    System.Action<BandInfo> callbackEvolution;

    BandInfo myBand;

    public void SetActive(BandInfo band, System.Action<BandInfo> callBackTraining, System.Action<BandInfo> callbackEvolution)
    {
        this.callBackTraining = callBackTraining;
        this.callbackEvolution = callbackEvolution;

        this.myBand = band;

        foreach(var sp in bandEvolutionSprite)
        {
            // Evolution sprites are white only when the level exactly equals maxLevel, and grey
            // otherwise.
            if(myBand.level == myBand.maxLevel)
                sp.color = Color.white;
            else
                sp.color = Color.gray;
        }

        gameObject.SetActive(true);
        onModal_Appear();
    }

    void Update()
    {
        // endFlg and isMoveEnd come from the base controller. endFlg is cleared so the
        // deactivation runs once per close.
        if (endFlg && isMoveEnd)
        {
            UnityEngine.Debug.Log("moveEnd:Destroy");
            gameObject.SetActive(false);
            endFlg = false;
        }
    }

    public void OnPushTraining()
    {
        // The callback runs before the modal closes, so the caller acts while the modal is still
        // up.
        callBackTraining(myBand);
        OnPushClose();
    }

    public void OnPushEvolution()
    {
        callbackEvolution(myBand);
        OnPushClose();
    }

    public void OnPushClose()
    {
        onModal_Hide();
    }
}
