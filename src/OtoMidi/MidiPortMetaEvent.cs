/*
 * Port meta event with one data byte, exposed as Port and shown in its string form.
 */
namespace OtoMidi {
public class MidiPortMetaEvent : MidiMetaEvent {
	public MidiPortMetaEvent() {}
	public override MidiMetaEvent.SUBTYPE Subtype { get { return MidiMetaEvent.SUBTYPE.MIDI_PORT; } }
	public override int DataLength { get { return 1; } }

	public int Port { get { return Data[0]; } }
	
	protected override string _dataAsString { get { return " port=" + Port; } }
}
}
