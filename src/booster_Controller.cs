using UnityEngine;

/// <summary>
/// The skill booster page before a play of in_stage by the band in_band_id with in_support: it
/// makes the stage the chosen one (SelectStageData.stage); closing it tells the caller
/// ("onBooster_Hide").
/// </summary>
public class booster_Controller : common_Controller
{
	GameObject called_obj;

	public void setActive(StageInfoBase in_stage, int in_band_id, SupportInfo in_support, GameObject in_obj)
	{
		SelectStageData.stage = in_stage;
		called_obj = in_obj;
	}

	public void onPushClose()
	{
		called_obj.SendMessage("onBooster_Hide", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// A play without a support (the old events' stages, a retry of the stage just played).
	/// </summary>
	public void setActive(StageInfoBase in_stage, int in_band_id, GameObject in_obj)
	{
		setActive(in_stage, in_band_id, null, in_obj);
	}
}
