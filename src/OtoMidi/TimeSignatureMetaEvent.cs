/*
 * Time signature meta event with four data bytes; the denominator byte is an exponent that is
 * expanded into a readable signature.
 */
namespace OtoMidi {
public class TimeSignatureMetaEvent : MidiMetaEvent {
	public TimeSignatureMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.TIME_SIGNATURE; } }
	public override int DataLength { get { return 4; } }

	public int Numerator { get { return Data[0]; } }
	public int DenominatorInPowerOfTwo { get { return Data[1]; } }
	// expressed as a power of two, e.g. 1 is 2^1=2, 2 is 2^2=4, 3 is 2^3=8...
	public int MidiClocksPerMetronomeClick { get { return Data[2]; } }
	public int Num32ndNotesPerQuarterNote { get { return Data[3]; } }
	/// <summary>
	/// Shifts 1 left by the stored exponent: a byte of 3 gives 8, so numerator 6 shows as "6/8".
	/// </summary>
	public int HumanReadableDenominator { get { return 1 << DenominatorInPowerOfTwo; } }
	public string HumanReadableSignature { get { return string.Empty + Numerator + "/" + HumanReadableDenominator; } }
	
	/// <summary>
	/// The readable signature comes first, followed by whatever the base class appends for the raw
	/// data.
	/// </summary>
	protected override string _dataAsString { get { return " signature=\"" + HumanReadableSignature + "\"" + base._dataAsString; } }
}
}
