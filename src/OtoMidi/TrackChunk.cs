/*
 * Track chunk with a fixed "MTrk" id, a caller-given index and an event list.
 */
using System.Collections.Generic;

namespace OtoMidi {
public class TrackChunk : Chunk {
	public static readonly byte[] ID = new byte[] {(byte)'M',(byte)'T',(byte)'r',(byte)'k'};
	/// <summary>
	/// Left unset by the constructor, so it stays null until something assigns it.
	/// </summary>
	public List<MidiEvent> Events;
	public TrackChunk( int index, uint length ) : base(index, ID,length ) {}
}
}
