public interface ITutorialCallback {

    void EndStep();
};
