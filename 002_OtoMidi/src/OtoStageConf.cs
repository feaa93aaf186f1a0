using UnityEngine;

/// <summary>
/// The music game's stage settings: the track to play, its song and its sub timelines.
/// </summary>
public class OtoStageConf
{
	public int TrackNumber;
	public AudioClip Bgm;
	public OtoTimelineConf[] TimeLineSub = new OtoTimelineConf[0];
}
