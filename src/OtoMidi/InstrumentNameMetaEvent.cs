/*
 * Text meta event that only fixes its subtype to INSTRUMENT_NAME.
 */
namespace OtoMidi {
public class InstrumentNameMetaEvent : MidiVariableLengthTextMetaEvent {
	public InstrumentNameMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.INSTRUMENT_NAME; } }
	
}
}
