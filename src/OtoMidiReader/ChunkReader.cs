using System;
using System.Collections.Generic;
using System.Linq;

namespace OtoMidiReader
{
	/// <summary>
	/// Utility class that generates a Chunk subclass from stream read data.
	/// </summary>
	public abstract class ChunkReader
	{
		public static OtoMidi.Chunk Read(MidiStreamReader reader, int chunkIndex)
		{
			OtoMidi.Chunk chunk;
			ChunkReader chunkReader;

			// Read the first 4 bytes, which will tell us the type of chunk
			byte[] header = reader.ReadBytes(4);
			uint length = reader.ReadUInt32BE();

			if (header.SequenceEqual(OtoMidi.HeaderChunk.ID))
			{
				chunk = new OtoMidi.HeaderChunk();
				chunkReader = new HeaderChunkReader();
			}
			else if (header.SequenceEqual(OtoMidi.TrackChunk.ID))
			{
				chunk = new OtoMidi.TrackChunk(chunkIndex, length);
				chunkReader = new TrackChunkReader();
			}
			else
			{
				// Skip the body of an unrecognised chunk so later reads stay aligned.
				reader.ReadBytes((int)length);
				return null;
			}

			// We have to read the fixed portion of this chunk over to the object.
			chunkReader.FillInDataPortion(chunk, reader);

			return chunk;
		}

		protected abstract void FillInDataPortion(OtoMidi.Chunk chunk, MidiStreamReader reader);
	}

	/// <summary>
	/// Reader that reads the components of a HeaderChunk out of a stream.
	/// </summary>
	public class HeaderChunkReader : ChunkReader
	{
		protected override void FillInDataPortion(OtoMidi.Chunk chunk, MidiStreamReader reader)
		{
			OtoMidi.HeaderChunk hchunk = (OtoMidi.HeaderChunk)chunk;

			hchunk.Format = reader.ReadUInt16BE();
			hchunk.NumTracks = reader.ReadUInt16BE();
			hchunk.Division = reader.ReadInt16BE();
		}
	}

	/// <summary>
	/// Reader that reads the components of a TrackChunk chunk out of a stream.
	/// </summary>
	public class TrackChunkReader : ChunkReader
	{
		protected override void FillInDataPortion(OtoMidi.Chunk chunk, MidiStreamReader reader)
		{
			OtoMidi.TrackChunk tchunk = (OtoMidi.TrackChunk)chunk;

            // Reset the byte count
            reader.BytesRead = 0;

			MidiMessageReader baseMessageReader = new MidiMessageReader(reader);
			MidiEventReader eventReader = new MidiEventReader(baseMessageReader);
			List<OtoMidi.MidiEvent> events = new List<OtoMidi.MidiEvent>();

			while (reader.BytesRead < tchunk.Length)
			{
				OtoMidi.MidiEvent e = eventReader.Read(chunk.Index);
				events.Add(e);
			}

			tchunk.Events = events;
		}
	}
}
