namespace OtoMidiReader
{
	/// <summary>
	/// Reads MIDI events off of a MIDI stream.
	/// </summary>
	public class MidiEventReader
	{
		public MidiEventReader(MidiMessageReader reader)
		{
			_reader = reader;
		}

		/// <summary>
		/// Reads an event off of a MidiStream
		/// </summary>
		/// <returns>The next midi event read.</returns>
		public OtoMidi.MidiEvent Read(int chunkIndex)
		{
			// First read the variable length delta time.
			uint deltaTime = _reader.BaseReader.ReadVariableLengthQuantity();
			// Read the message itself.
			OtoMidi.MidiMessage message = _reader.Read(chunkIndex);
			// And create the event data structure.
			return new OtoMidi.MidiEvent(deltaTime, message);
		}

		protected MidiMessageReader _reader;
	}
}
