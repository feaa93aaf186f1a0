/*
 * Note off, made by MidiMessage.Create for any status 0x80 to 0x8F.
 */
namespace OtoMidi {
public class NoteOffMessage : NoteMessage {
	public NoteOffMessage( byte status ) : base(status) {}
}
}
