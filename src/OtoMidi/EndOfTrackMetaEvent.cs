/*
 * Meta event with subtype END_OF_TRACK whose declared data length is zero.
 */
namespace OtoMidi {
public class EndOfTrackMetaEvent : MidiMetaEvent {
	public EndOfTrackMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.END_OF_TRACK; } }
	public override int DataLength { get { return 0; } }
}
}
