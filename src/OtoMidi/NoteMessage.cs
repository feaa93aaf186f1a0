/*
 * Note on or note off: the channel is the status byte's low four bits, and the data bytes hold
 * note and velocity.
 */
namespace OtoMidi {
public abstract class NoteMessage : MidiMessage {
	protected NoteMessage( byte status ) : base(status) {}

	public int Channel { get { return Status & 0x0F; } }
	public int NoteNum { get { return Data[0]; } }
	public int Velocity { get { return Data[1]; } }
}
}
