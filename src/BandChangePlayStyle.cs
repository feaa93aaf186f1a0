using UnityEngine;

/// <summary>
/// The band's look (13_BandStyleChange): its members in the look they play in.
/// </summary>
public class BandChangePlayStyle : common_Controller
{
	public quest_MakeCharaItems charas;

	public void SetActive(BandInfo in_band)
	{
		charas.setActive(in_band.id, in_band.playStyle, true);
	}
}
