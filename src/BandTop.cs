/*
 * Forwards the three top-menu buttons to BandRoot.OnPushButton with fixed indexes: 0 for training,
 * 1 for evolution and 2 for the band list.
 */
using UnityEngine;

public class BandTop : common_Controller {

    public void SetActive() {
        Messages.DebugLog("BandTop::SetActive");
    }


    private void OnPushTraining() {
        Messages.DebugLog("OnPushTraining");
        ObjectManager.Instance.BandRoot.OnPushButton(0);
    }
    private void OnPushEvolution() {
        Messages.DebugLog("OnPushEvolution");
        ObjectManager.Instance.BandRoot.OnPushButton(1);
    }
    private void OnPushBandList() {
        Messages.DebugLog("OnPushBandList");
        ObjectManager.Instance.BandRoot.OnPushButton(2);
    }
}
