using System;
using System.Text;
using System.IO;

namespace OtoMidiReader
{
	/// <summary>
	/// A helper class for reading items off of a MIDI file stream.
	/// </summary>
	public class MidiStreamReader : BinaryReader
	{
		// Track the number of bytes we've read.  This is useful for resyncing to the end of chunks, even 
		// in the face of malformed files.
		public int BytesRead;

		public MidiStreamReader(Stream input) : base(input)
		{
		}

		public MidiStreamReader(Stream input, Encoding encoding) : base(input, encoding)
		{
		}

		/// <summary>
		/// Extend behavior to track bytes read.
		/// </summary>
		public override byte ReadByte()
		{
			byte b = base.ReadByte();
			BytesRead++;
			return b;
		}

		/// <summary>
		/// Read a number of bytes and convert to network byte order into a 16-bit unsigned number;
		/// </summary>
		public virtual ushort ReadUInt16BE()
		{
			uint value = 0;
			value |= (uint)this.ReadByte() << 8;
			value |= (uint)this.ReadByte() << 0;
			return (ushort)value;
		}

		/// <summary>
		/// Read a number of bytes and convert to network byte order into a 16-bit signed number;
		/// </summary>
		public virtual Int16 ReadInt16BE()
		{
			return (Int16)this.ReadUInt16BE();
		}

		/// <summary>
		/// Read a number of bytes and convert to network byte order into a 32-bit unsigned number;
		/// </summary>
		public virtual uint ReadUInt32BE()
		{
			uint value = 0;
			value |= (uint)this.ReadByte() << 24;
			value |= (uint)this.ReadByte() << 16;
			value |= (uint)this.ReadByte() << 8;
			value |= (uint)this.ReadByte() << 0;
			return value;
		}

		/// <summary>
		/// Read a number of bytes and convert to network byte order into a 32-bit signed number;
		/// </summary>
		public virtual int ReadInt32BE()
		{
			return (int)this.ReadUInt32BE();
		}

		/// <summary>
		/// Read a variable length quantity as described by MIDI.
		/// 
		/// MIDI VLQ cannot exceed a 32-bit value, so we do run the risk of some overflow if the user
		/// writes a 4-byte delta time that specifies a value too high for the midi spec.
		/// </summary>
		public virtual uint ReadVariableLengthQuantity()
		{
			uint val = 0;
			bool lastValue = false;
			for (int i = 0; i < 4; ++i)
			{
				byte b = this.ReadByte();
				// Value is encoded big-endian
				uint bits = (uint)(b & 0x7F);
				val = (val << 7) | bits;
				lastValue = ((b & 0x80) == 0);
				if (lastValue == true)
					break; // If continue-bit was not set on the last byte, we've reached the last byte
			}
			return val;
		}
	}
}
