/*
 * Text meta event that only fixes its subtype to LYRIC.
 */
namespace OtoMidi {
public class LyricMetaEvent : MidiVariableLengthTextMetaEvent {
	public LyricMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.LYRIC; } }
}
}
