using UnityEngine;

/// <summary>
/// A band's experience gauge: how far its experience is from its level's to the next level's (the
/// band experience master), full at the max level.
/// </summary>
public class SetBandExpGauge : MonoBehaviour
{
	public Transform gauge;

	public void SetActive(BandInfo in_band)
	{
		gauge.localScale = new Vector3(GetRate(in_band), 1f, 1f);
	}

	static float GetRate(BandInfo in_band)
	{
		int from;
		int to;
		if (in_band.level >= in_band.maxLevel
			|| !Cache.mst.bandExpLevel.TryGetValue(in_band.level, out from)
			|| !Cache.mst.bandExpLevel.TryGetValue(in_band.level + 1, out to)
			|| to <= from)
		{
			return 1f;
		}
		return Mathf.Clamp01((float)(in_band.exp - from) / (to - from));
	}
}
