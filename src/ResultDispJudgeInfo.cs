/// <summary>
/// The part of a result that shows how the stage was judged, from the stage, the server's answer
/// and the play's result.
/// </summary>
public abstract class ResultDispJudgeInfo : common_Controller
{
	public abstract void SetStageInfo(StageInfoBase i_stage, ResultInfo serverResult, OtoStageResult result);
}
