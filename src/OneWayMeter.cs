using UnityEngine;

/// <summary>
/// A gauge filled one way (the boss gauge of a season event): SetMeter fills its sprite to the
/// share given, 0 to 1.
/// </summary>
public class OneWayMeter : common_Controller
{
	public UISprite spriteMeter;

	public void SetMeter(float in_value)
	{
		spriteMeter.fillAmount = Mathf.Clamp01(in_value);
	}
}
