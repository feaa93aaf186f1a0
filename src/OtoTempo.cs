// A tempo of a sequence: ticks resolution, quarter note length and time signature.
// A beat is the note of the time signature's denominator (a quarter in 4/4, an eighth in 6/8).
public class OtoTempo
{
	public int SampleRate;
	public int TicksPerQuarterNote;

	protected int _microsecPerQuarterNote;
	protected int _timeSignatureNumerator;
	protected int _timeSignatureDenominator;

	public static OtoTempo CreateOtoTempo(int sampleRate, int ticksPerQuarterNote, int microsecPerQuarterNote, int timeSignatureNumerator, int timeSignatureDenominator)
	{
		var tempo = new OtoTempo();
		tempo.SampleRate = sampleRate;
		tempo.TicksPerQuarterNote = ticksPerQuarterNote;
		tempo._microsecPerQuarterNote = microsecPerQuarterNote;
		tempo._timeSignatureNumerator = timeSignatureNumerator;
		tempo._timeSignatureDenominator = timeSignatureDenominator;
		return tempo;
	}

	// quarter notes in one beat
	protected float _quarterNotesPerBeat { get { return 4f / _timeSignatureDenominator; } }

	public float TicksPerBeat { get { return TicksPerQuarterNote * _quarterNotesPerBeat; } }

	public float BeatsPerMinute { get { return 60f * 1000f * 1000f / (_microsecPerQuarterNote * _quarterNotesPerBeat); } }

	public double SecondsPerBeat { get { return 60.0 / BeatsPerMinute; } }

	public double InvSecondsPerBeat { get { return BeatsPerMinute / 60.0; } }
}
