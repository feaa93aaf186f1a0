using UnityEngine;

/// <summary>
/// A band's experience gauge: how far it is from its level to the next.
/// </summary>
public class SetBandExpGauge : MonoBehaviour
{
	public UISlider gauge;

	public void SetActive(BandInfo in_band)
	{
		int levelExp = ExpData.GetBandExp(in_band.level);
		int nextExp = ExpData.GetBandExp(in_band.level + 1);
		if (in_band.level >= in_band.maxLevel || nextExp <= levelExp)
		{
			gauge.sliderValue = 1f;
		}
		else
		{
			gauge.sliderValue = Mathf.Clamp01((float)(in_band.exp - levelExp) / (nextExp - levelExp));
		}
	}
}
