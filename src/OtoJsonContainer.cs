using UnityEngine;

/// <summary>
/// A chart asset: the event sequence of each track of a song (as the MIDI converters make them).
/// </summary>
public class OtoJsonContainer : ScriptableObject
{
	public OtoEventData.EventSequence[] Sequences = new OtoEventData.EventSequence[0];

	/// <summary>
	/// The sequence of a track (numbered from 1).
	/// </summary>
	public static OtoEventData.EventSequence ExtractEventSequence(OtoJsonContainer in_container, int in_trackNumber)
	{
		return in_container.Sequences[in_trackNumber - 1];
	}
}
