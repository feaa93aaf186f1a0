using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace OtoMidiReader
{
	/// <summary>
	/// A helper class for reading MIDI messages off of a MIDI file stream.
	/// </summary>
	public class MidiMessageReader
	{
		/// <summary>
		/// Determines if a value in a byte, interpreted as signed, is a MIDI command status.
		/// </summary>
		/// <param name="b">The byte to evaluate.</param>
		/// <returns>true if the byte is a MIDI command status byte.</returns>
		public static bool IsStatusByte(byte b)
		{
			return !((b & 0x80) == 0);
		}

		/// <summary>
		/// Determines if a value in a byte, interpreted as signed, is normal midi data.
		/// </summary>
		/// <param name="b">The byte to evaluate.</param>
		/// <returns>true if the byte contains midi data</returns>
		public static bool IsDataByte(byte b)
		{
			return !MidiMessageReader.IsStatusByte(b);
		}

		public MidiStreamReader BaseReader;
		protected byte _runningStatus;

		public MidiMessageReader(MidiStreamReader reader)
		{
			this.BaseReader = reader;
			_runningStatus = 0;
		}

		/// <summary>
		/// Reads a midi message from the stream.
		/// </summary>
		/// <returns>The MidiMessage object that describes the item read.</returns>
		public OtoMidi.MidiMessage Read(int chunkIndex)
		{
			// Read the status of the message.
			byte status, data0;
			OtoMidi.MidiMessage e;

			// Grab the first data byte - this is either an explicit status byte, or 
			// the first data byte if the previous midi message command uses a running status.
			data0 = BaseReader.ReadByte();
			int startDataIndex;
			if (MidiMessageReader.IsStatusByte(data0))
			{
				status = data0;
				_runningStatus = status;

				// Allocate the proper type of command based on the status bit.
				if (status == 0xFF)
				{
					_runningStatus = 0;
					// Meta event, we will handle these later.
					e = this.ReadMetaEvent(chunkIndex);
					startDataIndex = 0; // Don't want to read any more data items after the metaevent
				}
				else if (status == 0xF0)
				{
					// sysex
					List<byte> bytes = new List<byte>();
					_runningStatus = 0;
					e = OtoMidi.MidiMessage.Create(status);
					startDataIndex = 0; // We've already read all we need to read here
					BaseReader.ReadVariableLengthQuantity(); // skip the size field
					// read until we get f7 status byte
					while (true)
					{
						data0 = BaseReader.ReadByte();
						if (MidiMessageReader.IsStatusByte(data0) && data0 == 0xF7)
							break;
						bytes.Add(data0);
						++startDataIndex;
					}
					e.Data = bytes.ToArray();
				}
				else
				{
					e = OtoMidi.MidiMessage.Create(status);
					startDataIndex = 0; // No data has been read by us.
				}
			}
			else
			{
				status = _runningStatus;
				// Allocate the proper type of command based on the status bit.
				e = OtoMidi.MidiMessage.Create(status);
				e.Data[0] = data0;
				startDataIndex = 1;
			}


			// Now, for each byte that needs to be read, read that byte 
			// from the stream.
			for (int i = startDataIndex; i < e.DataLength; ++i)
			{
				e.Data[i] = BaseReader.ReadByte();
			}

			// Finished. Someone else has to parse.
			return e;
		}

		/// <summary>
		/// Create a var length data field out of the stream and assigns it to a metaevent object.
		/// </summary>
		protected void AllocVariableLengthData(OtoMidi.MidiVariableLengthMetaEvent ev)
		{
			// read a quantity describing the size of the data
			int length = (int)(BaseReader.ReadVariableLengthQuantity());
			// the data cannot be longer than what is left in the stream
			Stream stream = BaseReader.BaseStream;
			if (stream.CanSeek && length > stream.Length - stream.Position)
				throw new EndOfStreamException();
			// allocate the data buffer
			ev.Data = new byte[length];
			// data will be filled later after we actually construct the object and we know
			// exactly how to fill the data member
		}

		/// <summary>
		/// Creates and reads a MIDI meta event.
		/// </summary>
		/// <returns>The next read MIDI meta event.</returns>
		public OtoMidi.MidiMessage ReadMetaEvent(int chunkIndex)
		{
			OtoMidi.MidiMessage e = null;
			byte dataLength;
			OtoMidi.MidiMetaEvent.SUBTYPE subtype = (OtoMidi.MidiMetaEvent.SUBTYPE)BaseReader.ReadByte();
			OtoMidi.MidiVariableLengthMetaEvent ev;
			int foundChunk = chunkIndex - 1;
			// Create MIDI meta event structure based on subtype; an unlisted one keeps its data as a proprietary event
			switch (subtype)
			{
				case OtoMidi.MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER:
					dataLength = BaseReader.ReadByte();
					switch (dataLength)
					{
						case 2:
							e = new OtoMidi.ExplicitSequenceNumberMetaEvent();
							break;
						case 0:
							e = new OtoMidi.ImpliedSequenceNumberMetaEvent() { ImpliedNumber = foundChunk };
							break;
						default:
							e = new OtoMidi.ProprietaryMetaEvent() { Data = new byte[dataLength] };
							break;
					}
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.TEXT:
					ev = new OtoMidi.TextMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.COPYRIGHT:
					ev = new OtoMidi.CopyrightMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.SEQUENCE_TRACK_NAME:
					ev = new OtoMidi.SequenceTrackNameMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.INSTRUMENT_NAME:
					ev = new OtoMidi.InstrumentNameMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.LYRIC:
					ev = new OtoMidi.LyricMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.MARKER:
					ev = new OtoMidi.MarkerMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.CUE_POINT:
					ev = new OtoMidi.CuePointMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.MIDI_CHANNEL_PREFIX:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.MidiChannelPrefixMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.MIDI_PORT:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.MidiPortMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.END_OF_TRACK:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.EndOfTrackMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.SET_TEMPO:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.SetTempoMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.SMPTE:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.SmpteMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.TIME_SIGNATURE:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.TimeSignatureMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.KEY_SIGNATURE:
					dataLength = BaseReader.ReadByte();
					e = new OtoMidi.KeySignatureMetaEvent();
					break;
				case OtoMidi.MidiMetaEvent.SUBTYPE.PROPRIETARY:
				default:
					ev = new OtoMidi.ProprietaryMetaEvent();
					this.AllocVariableLengthData(ev);
					e = ev;
					break;
			}

			// Return the meta event, its data will be filled in later.
			return e;
		}
	}
}
