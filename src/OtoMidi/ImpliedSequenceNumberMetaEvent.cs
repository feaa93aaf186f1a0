namespace OtoMidi {
// sequence number with no data: the number is the track's position in the file
public class ImpliedSequenceNumberMetaEvent : MidiMetaEvent {
	public int ImpliedNumber;

	public ImpliedSequenceNumberMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER; } }
	public override int DataLength { get { return 0; } }
}
}
