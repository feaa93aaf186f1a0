using UnityEngine;

/// <summary>
/// A gauge that fills one way: SetMeter shows a share (0 to 1) as the fill of its sprite.
/// </summary>
public class OneWayMeter : MonoBehaviour
{
	public UISprite spriteMeter;

	public void SetMeter(float in_value)
	{
		spriteMeter.fillAmount = Mathf.Clamp01(in_value);
	}
}
