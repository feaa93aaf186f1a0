using UnityEngine;

/// <summary>
/// The music game's stage settings: the track to play, its song and its sub timelines; the stage's
/// kind, title, song name, volumes and chart (MusicalScore, with the track's sequence taken out in
/// ExpandedMusicalScore), and the parts of the play turned on.
/// </summary>
public class OtoStageConf : ScriptableObject
{
	public int TrackNumber;
	public AudioClip Bgm;
	public OtoTimelineConf[] TimeLineSub = new OtoTimelineConf[0];

	public int StageType;
	public string Title = string.Empty;
	public string BgmName = string.Empty;
	public float BgmVolume = 1f;
	public float SeVolume = 1f;
	public OtoJsonContainer MusicalScore;
	public OtoEventData.EventSequence ExpandedMusicalScore;

	public bool EnableDebug;
	public bool EnableDebugMonitor;
	public bool IsSlowDevice;
	public bool EnableTapArea;
	public bool EnableSkillTriggerButton;
	public bool EnablePauseButton;
	public bool EnableAutoSkillTrigger;
	public bool EnableSkillGauge;
	public bool EnableSkillCheat;
	public bool EnableScoreboard;
	public bool EnableTimingHelper;
	public bool EnableStageSet;
	public bool EnableBackstageMonitor;
	public bool EnableAttributeMarkers;
	public bool EnableMarkerParticle;
	public bool EnableLv1FixedMarkerParticle;
	public bool EnableSWFCharAnimation;
	public bool EnableTimeline;
	public bool EnableScreenCover;

	/// <summary>
	/// Takes the title, song, chart and sub timelines this stage does not set from in_default.
	/// </summary>
	public void FillInDefaultValues(OtoStageConf in_default)
	{
		if (string.IsNullOrEmpty(Title)) Title = in_default.Title;
		if (string.IsNullOrEmpty(BgmName)) BgmName = in_default.BgmName;
		if (Bgm == null) Bgm = in_default.Bgm;
		if (MusicalScore == null) MusicalScore = in_default.MusicalScore;
		if (TimeLineSub.Length == 0) TimeLineSub = in_default.TimeLineSub;
	}
}
