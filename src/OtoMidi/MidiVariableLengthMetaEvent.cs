namespace OtoMidi {
// A meta event whose data length is written in the file (the reader allocates Data)
public abstract class MidiVariableLengthMetaEvent : MidiMetaEvent {
	public override int DataLength { get { return Data != null ? Data.Length : 0; } }
}
}
