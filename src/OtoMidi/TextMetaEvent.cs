/*
 * Text meta event (subtype 0x01) whose data is read as UTF-8 text.
 */
namespace OtoMidi {
public class TextMetaEvent : MidiVariableLengthTextMetaEvent {
	public TextMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.TEXT; } }
}
}
