/*
 * Completion callbacks for a tutorial step, overloaded to take nothing, a skip flag, a step value
 * or a continuation Action.
 */
using System;

public interface ITutorialCallback {

    void EndStep();

    void EndStep(bool isSkip);

    void EndStep(TutorialConfig.TUTORIAL_STEP endTutorialStep);

    void EndStep(Action cb);
};
