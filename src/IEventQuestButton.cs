/// <summary>
/// Listener contract with three callbacks: one receives the chosen StageInfoBase, and the other two
/// carry no data.
/// </summary>
public interface IEventQuestButton {
    void OnQuestSelectButton(StageInfoBase in_selectStage);
    void OnStageRankingButton();
    void OnStageEnded();
}
