/*
 * Text meta event that only fixes its subtype to MARKER.
 */
namespace OtoMidi {
public class MarkerMetaEvent : MidiVariableLengthTextMetaEvent {
	public MarkerMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.MARKER; } }
}
}
