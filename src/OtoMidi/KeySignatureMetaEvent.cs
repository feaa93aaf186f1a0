/*
 * Key signature meta event with two data bytes; its string form shows both decoded values.
 */
namespace OtoMidi {
public class KeySignatureMetaEvent : MidiMetaEvent {
	public KeySignatureMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.KEY_SIGNATURE; } }
	public override int DataLength { get { return 2; } }
	
	/// <summary>
	/// Casting through sbyte makes the byte signed, so a stored 253 reads as -3 instead of 253.
	/// </summary>
	public int NumAccidentals { get { return (sbyte)Data[0]; } }
	public int KeyMode { get { return Data[1]; } } // 0: major, 1: minor
	
	protected override string _dataAsString { get { return " numAccidentals=" + NumAccidentals + " keyMode=" + KeyMode; } }
}
}
