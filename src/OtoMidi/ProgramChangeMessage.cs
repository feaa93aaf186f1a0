/*
 * Program change (status 0xCn): channel from the status, one data byte holding the program.
 */
namespace OtoMidi {
public class ProgramChangeMessage : MidiMessage {
	public ProgramChangeMessage( byte status ) : base(status) {}

	public int Channel { get { return Status & 0x0F; } }
	public int ProgramNum { get { return Data[0]; } }
}
}
