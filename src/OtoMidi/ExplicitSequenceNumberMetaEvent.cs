namespace OtoMidi {
// sequence number written in the event (2 bytes)
public class ExplicitSequenceNumberMetaEvent : MidiMetaEvent {
	public ExplicitSequenceNumberMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER; } }
	public override int DataLength { get { return 2; } }
}
}
