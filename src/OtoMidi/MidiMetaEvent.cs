namespace OtoMidi {
// A meta event (status 0xFF): its subtype says how to read the data.
public abstract class MidiMetaEvent : MidiMessage {
	public enum SUBTYPE : byte {
		SEQUENCE_NUMBER = 0x00,
		TEXT = 0x01,
		COPYRIGHT = 0x02,
		SEQUENCE_TRACK_NAME = 0x03,
		INSTRUMENT_NAME = 0x04,
		LYRIC = 0x05,
		MARKER = 0x06,
		CUE_POINT = 0x07,
		MIDI_CHANNEL_PREFIX = 0x20,
		MIDI_PORT = 0x21,
		END_OF_TRACK = 0x2F,
		SET_TEMPO = 0x51,
		SMPTE = 0x54,
		TIME_SIGNATURE = 0x58,
		KEY_SIGNATURE = 0x59,
		PROPRIETARY = 0x7F,
	}

	protected MidiMetaEvent() : base(0xFF) {}

	public abstract SUBTYPE Subtype { get; }
	public abstract override int DataLength { get; }

	// the first 3 data bytes as a big-endian number
	protected int _dataAsUInt24BE { get { return (Data[0] << 16) | (Data[1] << 8) | Data[2]; } }
}
}
