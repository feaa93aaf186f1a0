/*
 * Tutorial controllers are activated with a string-keyed argument dictionary together with an
 * ITutorialCallback.
 */
using System.Collections.Generic;

public interface ITutorialController {

    /// @param tutorialCallback 呼び出し元へ通知するコールバック
    void SetActive(Dictionary<string, object> argParam, ITutorialCallback tutorialCallback);
};
