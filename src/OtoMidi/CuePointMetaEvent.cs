/*
 * Text meta event that only fixes its subtype to CUE_POINT.
 */
namespace OtoMidi {
public class CuePointMetaEvent : MidiVariableLengthTextMetaEvent {
	public CuePointMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.CUE_POINT; } }
}
}
