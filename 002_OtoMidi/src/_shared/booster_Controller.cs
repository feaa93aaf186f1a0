using UnityEngine;

/// <summary>
/// The skill booster panel shown before a stage starts.
/// </summary>
public class booster_Controller : common_Controller
{
	private StageInfoBase myStage;
	private int band_id;
	private SupportInfo support;
	private GameObject calledObject;

	public void setActive(StageInfoBase in_stage, int in_band_id, SupportInfo in_support, GameObject in_called)
	{
		myStage = in_stage;
		band_id = in_band_id;
		support = in_support;
		calledObject = in_called;
	}
}
