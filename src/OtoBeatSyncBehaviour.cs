using UnityEngine;

/// <summary>
/// A behaviour that follows the song of the play: the play sets the song's tempo and where the
/// song is (in samples) as it goes on, and the behaviour reads times in samples, seconds and beats.
/// </summary>
public class OtoBeatSyncBehaviour : MonoBehaviour
{
	public static OtoTempo SongTempo;
	public static int SongPosition;

	protected int _now
	{
		get { return SongPosition; }
	}

	protected OtoTempo _tempo
	{
		get { return SongTempo; }
	}

	protected double _invSamplesPerBeat
	{
		get { return 1.0 / (SongTempo.SecondsPerBeat * SongTempo.SampleRate); }
	}

	/// <summary>
	/// The samples the song moves on in one frame.
	/// </summary>
	protected static int _samplesPerFrame
	{
		get { return _inSamples(Time.deltaTime); }
	}

	protected static int _inSamples(float in_seconds)
	{
		return (int)(in_seconds * SongTempo.SampleRate);
	}

	protected static float _inSeconds(int in_samples)
	{
		return (float)in_samples / SongTempo.SampleRate;
	}
}
