/*
 * Channel prefix meta event with one data byte, exposed as Channel and shown in its string form.
 */
namespace OtoMidi {
public class MidiChannelPrefixMetaEvent : MidiMetaEvent {
	public MidiChannelPrefixMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.MIDI_CHANNEL_PREFIX; } }
	public override int DataLength { get { return 1; } }

	/// <summary>
	/// Returns the raw byte as an int, unchecked, so any value from 0 to 255 passes through.
	/// </summary>
	public int Channel { get { return Data[0]; } }

	protected override string _dataAsString { get { return " channel=" + Channel; } }
}
}
