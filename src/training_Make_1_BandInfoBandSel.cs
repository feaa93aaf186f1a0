/*
 * Copies a BandInfo's name, level, current experience and next-level experience into labels. The
 * next-level value is ExpData.GetBandExp(level+1). Max level and soul are filled only when their
 * labels are assigned.
 */
using UnityEngine;

public class training_Make_1_BandInfoBandSel : MonoBehaviour {

	public UILabel bandName;
	public UILabel bandLevel;
	public UILabel bandMaxLevel;
	public UILabel nowExp;
	public UILabel nextExp;
	public UILabel bandSoul;

	public void SetBandInfo(BandInfo i_band)
	{
		bandName.text	= i_band.name;
		bandLevel.text	= i_band.level.ToString();
		if( bandMaxLevel )
		{
			bandMaxLevel.text	= i_band.maxLevel.ToString();
		}
		nowExp.text		= i_band.exp.ToString();
		nextExp.text	= ExpData.GetBandExp(i_band.level+1).ToString();
		if( bandSoul )
		{
			bandSoul.text	= i_band.soul.ToString();
		}
	}
}
