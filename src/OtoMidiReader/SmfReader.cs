using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace OtoMidiReader
{
	/// <summary>
	/// Reads standard MIDI files.
	/// </summary>
	public class SmfReader
	{
		public static List<OtoMidi.Chunk> Read(byte[] smfData)
		{
			// Read from a stream in memory.
			MemoryStream stream = new MemoryStream(smfData);
			List<OtoMidi.Chunk> result = Read(stream);
			stream.Close();
			return result;
		}

		/// <summary>
		/// Reads a midifile off a stream.
		/// </summary>
		/// <param name="stream">The source stream</param>
		/// <returns>The chunks read from the stream.</returns>
		public static List<OtoMidi.Chunk> Read(Stream stream)
		{
			List<OtoMidi.Chunk> chunksRead = new List<OtoMidi.Chunk>();

			// Wrap the stream in a binary reader that is modified to read
			// items off a midi stream.
			MidiStreamReader reader = new MidiStreamReader(stream);

			// First, we read a mandatory header.
			OtoMidi.HeaderChunk header = ChunkReader.Read(reader, 0) as OtoMidi.HeaderChunk;
			chunksRead.Add(header);

			// Read a number of track headers.
			for (int i = 0; i < header.NumTracks; ++i)
			{
				OtoMidi.TrackChunk trackChunk = ChunkReader.Read(reader, i + 1) as OtoMidi.TrackChunk;
				if (trackChunk == null)
				{
					// an unknown chunk was skipped: it is no track
					--i;
					continue;
				}
				chunksRead.Add(trackChunk);
			}

			return chunksRead;
		}
	}
}
