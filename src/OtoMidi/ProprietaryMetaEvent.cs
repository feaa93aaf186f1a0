/*
 * Variable-length meta event that only fixes its subtype to PROPRIETARY.
 */
namespace OtoMidi {
public class ProprietaryMetaEvent : MidiVariableLengthMetaEvent {
	public ProprietaryMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.PROPRIETARY; } }
}
}
