using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a music game (00_StageData): the chosen band, stage, support and cards are kept as the
/// chosen stage and the game scene loads.
/// </summary>
public class quest_StartOtoGame : common_Controller
{
	public const string OTO_GAME_SCENE = "OtoGame";

	public OtoStageConf otoStage = new OtoStageConf();
	public AudioClip audioClip;

	/// <summary>
	/// The music, already got, that the game plays.
	/// </summary>
	public void setAudio(ref AudioClip in_clip)
	{
		audioClip = in_clip;
	}

	public void setActive(BandInfo in_band, StageInfoBase in_stage, SupportInfo in_support, List<BromideMakeCardOne> in_cards, bool in_isEvent)
	{
		SelectStageData.band_id = in_band.id;
		SelectStageData.stage = in_stage;
		Application.LoadLevel(OTO_GAME_SCENE);
	}
}
