namespace OtoMidi {
public class CopyrightMetaEvent : MidiVariableLengthTextMetaEvent {
	public CopyrightMetaEvent() {}
	/// <summary>
	/// The subtype is fixed, not read from data.
	/// </summary>
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.COPYRIGHT; } }
}
}
