using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings of a stage for the game: the track to play, its song and its timelines.
/// </summary>
public class OtoStageConf
{
	public int TrackNumber;
	public AudioClip Bgm;
	public List<OtoTimelineConf> TimeLineSub = new List<OtoTimelineConf>();
}
