namespace OtoMidi {
public class HeaderChunk : Chunk {
	public enum FILE_FORMAT {
		MIDI_FORMAT_0 = 0,
		MIDI_FORMAT_1 = 1,
		MIDI_FORMAT_2 = 2,
	}

	public static readonly byte[] ID = new byte[] {(byte)'M',(byte)'T',(byte)'h',(byte)'d'};
	public const int INDEX = 0;
	public const uint LENGTH = 6;

	public ushort Format;
	public ushort NumTracks;
	public short Division;
	// if 15th bit is 0, "ticks per quarter note" to divide a quarter note into
	// if 15th bit is 1, "frames per second" and "ticks per frame"
	
	public HeaderChunk() : base(INDEX, ID, LENGTH) {}
	
	public bool UsesTempoDependentDeltaTime { get { return Division >= 0; } }
	public bool UsesTimeCodedDeltaTime { get { return Division < 0; } }
	public ushort TicksPerQuarterNote { get { return UsesTempoDependentDeltaTime ? (ushort) Division : (ushort)0; } }
	
	public override string ToString() { return "<chunk id=\"" + IdString + "\" length=" + Length + " format=" + Format + " tracks=" + NumTracks + " division=" + Division + "/>"; }
}
}
