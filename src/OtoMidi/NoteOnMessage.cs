/*
 * Note on, made by MidiMessage.Create for any status 0x90 to 0x9F.
 */
namespace OtoMidi {
public class NoteOnMessage : NoteMessage {
	public NoteOnMessage( byte status ) : base(status) {}
}
}
