/*
 * Pairs a delta time with one message; ToString wraps the message's own string inside an event
 * tag.
 */
namespace OtoMidi {
public class MidiEvent {
	
	public uint DeltaTime;
	public MidiMessage Message;

	public MidiEvent( uint deltaTime, MidiMessage message ) {
		DeltaTime = deltaTime;
		Message = message;
	}
	
	public override string ToString() { return "<event deltaTime=" + DeltaTime + ">" + Message + "</event>"; }
}
}
