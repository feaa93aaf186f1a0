using System;

/// <summary>
/// Shows a band's evolution with the items it used, then calls the end action.
/// </summary>
public class BandDispEvolution : common_Controller
{
	public void SetActive(BandInfo in_band, BandEvolvNeedNum[] in_needs, int in_depth, quest_MakeCharaItems in_charas, Action in_end)
	{
		in_charas.setActive(in_band.id, in_band.evolvStep, true);
		in_end();
	}
}
