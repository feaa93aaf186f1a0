using System;
using System.IO;

namespace OtoMidi {
// A message of a track event: the status byte and the data bytes after it.
// Channel messages that the charts use have their own classes; any other message keeps its raw bytes.
public class MidiMessage {
	public readonly byte Status;
	public byte[] Data;

	protected MidiMessage( byte status ) {
		Status = status;
		Data = new byte[DataLength];
	}

	// Number of data bytes after the status byte
	public virtual int DataLength {
		get {
			switch (Status & 0xF0) {
				case 0x80: case 0x90: case 0xA0: case 0xB0: case 0xE0: return 2;
				case 0xC0: case 0xD0: return 1;
			}
			switch (Status) {
				case 0xF0: case 0xF7: return Data != null ? Data.Length : 0; // sysex: as many as read
				case 0xF1: case 0xF3: return 1;
				case 0xF2: return 2;
			}
			return 0;
		}
	}

	public static MidiMessage Create( byte status ) {
		if ((status & 0x80) == 0)
			throw new InvalidDataException("0x" + status.ToString("x2") + " is not a status byte (data byte with no running status)");
		switch (status & 0xF0) {
			case 0x80: return new NoteOffMessage(status);
			case 0x90: return new NoteOnMessage(status);
			case 0xC0: return new ProgramChangeMessage(status);
		}
		return new MidiMessage(status);
	}

	protected virtual string _dataAsString { get { return " data=" + BitConverter.ToString(Data); } }

	public override string ToString() { return "<" + GetType().Name + " status=" + Status.ToString("x2") + _dataAsString + "/>"; }
}
}
