/*
 * Text meta event that only fixes its subtype to SEQUENCE_TRACK_NAME.
 */
namespace OtoMidi {
public class SequenceTrackNameMetaEvent : MidiVariableLengthTextMetaEvent {
	public SequenceTrackNameMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.SEQUENCE_TRACK_NAME; } }
	
}
}
