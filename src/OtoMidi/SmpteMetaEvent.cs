/*
 * SMPTE offset meta event with five data bytes: hour, minute, second, frame and subframe.
 */
namespace OtoMidi {
public class SmpteMetaEvent : MidiMetaEvent {
	public SmpteMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.SMPTE; } }
	public override int DataLength { get { return 5; } }

	public int Hour { get { return Data[0]; } }
	public int Minute { get { return Data[1]; } }
	public int Second { get { return Data[2]; } }
	public int Frame { get { return Data[3]; } }
	public int Subframe { get { return Data[4]; } }
	/// <summary>
	/// Each field is padded to two digits, so bytes 1,2,3,4,5 give "01:02:03:04:05"; values above
	/// 99 print three digits.
	/// </summary>
	public string Timecode { get { return Hour.ToString("d2") + ":" + Minute.ToString("d2") + ":" + Second.ToString("d2") + ":" + Frame.ToString("d2") + ":" + Subframe.ToString("d2"); } }
	
	protected override string _dataAsString { get { return " timecode=" + Timecode; } }
}
}
