using UnityEngine;

/// <summary>
/// Shows the members of a band in a play style (evolution step).
/// </summary>
public class quest_MakeCharaItems : MonoBehaviour
{
	public int band_id;
	public int playStyle;

	public void setActive(int in_band_id, bool in_anime_flg)
	{
		setActive(in_band_id, BandData.bandList[in_band_id].playStyle, in_anime_flg);
	}

	public void setActive(int in_band_id, int in_playStyle, bool in_anime_flg)
	{
		band_id = in_band_id;
		playStyle = in_playStyle;
	}
}
