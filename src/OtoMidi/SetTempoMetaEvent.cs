/*
 * Tempo meta event with three data bytes, read as a single number of microseconds per quarter
 * note.
 */
namespace OtoMidi {
public class SetTempoMetaEvent : MidiMetaEvent {
	public SetTempoMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.SET_TEMPO; } }
	public override int DataLength { get { return 3; } }

	/// <summary>
	/// Combines all three data bytes into one value through the base's _dataAsUInt24BE.
	/// </summary>
	public int MicrosecPerQuarterNote { get { return _dataAsUInt24BE; } }
	
	protected override string _dataAsString { get { return " microsecPerQuarterNote=" + MicrosecPerQuarterNote; } }
}
}
