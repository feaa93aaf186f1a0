/*
 * Builds standard MIDI files byte by byte and checks that OtoMidiReader.SmfReader.Read parses
 * them. Read returns a chunk list: the header first, then one TrackChunk per track. The tests
 * check delta times, meta events, running status, the data length of each kind of message, and the
 * exceptions thrown for broken tracks. Ev puts a variable-length delta before the message bytes,
 * Meta wraps "FF type length data", Track joins events, and File adds the MThd header and wraps
 * each track in an MTrk chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OtoMidi;
using Xunit;

// Writes standard MIDI files (format 1) for the tests.
static class Smf
{
	public static byte[] File(int division, params byte[][] tracks)
	{
		// The header body is format 1 as two big-endian bytes, then the track count (high byte 0),
		// then the division big-endian; 480 becomes 01 E0.
		var b = new List<byte>(Chunk("MThd", new byte[] { 0, 1, 0, (byte)tracks.Length, (byte)(division >> 8), (byte)division }));
		foreach (var t in tracks) b.AddRange(Chunk("MTrk", t));
		return b.ToArray();
	}

	static byte[] Chunk(string id, byte[] body)
	{
		int n = body.Length;
		// The chunk is the 4-byte ASCII id, then the body length as 4 big-endian bytes, then the
		// body.
		return Encoding.ASCII.GetBytes(id).Concat(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }).Concat(body).ToArray();
	}

	static byte[] Vlq(int v)
	{
		// The low 7 bits go last; each earlier byte carries the next 7 bits with its high bit set.
		// 960 gives 87 40 and 200 gives 81 48. 0 gives the single byte 00 because the loop never
		// runs.
		var b = new List<byte> { (byte)(v & 0x7F) };
		while ((v >>= 7) > 0) b.Insert(0, (byte)(0x80 | (v & 0x7F)));
		return b.ToArray();
	}

	// one event: delta time, then the message bytes
	public static byte[] Ev(int delta, params byte[] bytes) { return Vlq(delta).Concat(bytes).ToArray(); }
	/// <summary>
	/// The meta data length is also written as a variable-length number.
	/// </summary>
	public static byte[] Meta(int delta, byte type, byte[] data) { return Ev(delta, new byte[] { 0xFF, type }.Concat(Vlq(data.Length)).Concat(data).ToArray()); }
	/// <summary>
	/// The tempo is three big-endian bytes; 500000 becomes 07 A1 20.
	/// </summary>
	public static byte[] Tempo(int delta, int usPerQuarter) { return Meta(delta, 0x51, new[] { (byte)(usPerQuarter >> 16), (byte)(usPerQuarter >> 8), (byte)usPerQuarter }); }
	/// <summary>
	/// FF 2F 00 with delta 0.
	/// </summary>
	public static readonly byte[] End = Meta(0, 0x2F, new byte[0]);
	public static byte[] Track(params byte[][] events) { return events.SelectMany(e => e).ToArray(); }
	public static byte[] Hex(string hex) { return hex.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray(); }

	// tempo track: 120 BPM and the time signature at tick 0
	public static byte[] Conductor(byte num = 4, byte denPow = 2) { return Track(Tempo(0, 500000), Meta(0, 0x58, new byte[] { num, denPow, 24, 8 }), End); }

	// a track of notes on channel 0: (note number, tick, length)
	public static byte[] Notes(params (int note, int on, int len)[] notes)
	{
		// Each note becomes an on event and an off event at absolute ticks. Off events (off 0)
		// sort before ons at the same tick, so a note ending where the next starts is released
		// first.
		var evs = notes.SelectMany(n => new[] {
			(tick: n.on, off: 1, bytes: new byte[] { 0x90, (byte)n.note, 100 }),
			(tick: n.on + n.len, off: 0, bytes: new byte[] { 0x80, (byte)n.note, 64 }) })
			.OrderBy(e => e.tick).ThenBy(e => e.off).ToList();
		int last = 0;
		var b = new List<byte>();
		// Deltas are the gaps between absolute ticks. Notes (60,0,480) and (62,480,480) give
		// deltas 0, 480, 0, 480.
		foreach (var e in evs) { b.AddRange(Ev(e.tick - last, e.bytes)); last = e.tick; }
		return b.Concat(End).ToArray();
	}
}

public class MidiTests
{
	[Fact]
	public void ReadsHeaderTracksAndEvents()
	{
		var conductor = Smf.Track(
			Smf.Meta(0, 0x03, Encoding.ASCII.GetBytes("Song")),
			Smf.Meta(0, 0x58, new byte[] { 6, 3, 24, 8 }),
			Smf.Meta(0, 0x59, new byte[] { 0xFD, 1 }),    // 3 flats, minor
			Smf.Tempo(0, 500000),
			Smf.Meta(960, 0x01, Encoding.ASCII.GetBytes("hello")),
			Smf.End);
		// Status 0x91 is note-on for channel 1, read from the low nibble.
		var notes = Smf.Track(
			Smf.Ev(0, 0x91, 60, 100),
			Smf.Ev(120, 64, 90),    // running status
			Smf.Ev(200, 60, 0),
			Smf.Ev(0, 0x81, 64, 64),
			Smf.End);

		var chunks = OtoMidiReader.SmfReader.Read(Smf.File(480, conductor, notes));

		// Header plus two tracks gives three chunks.
		Assert.Equal(3, chunks.Count);
		var h = Assert.IsType<HeaderChunk>(chunks[0]);
		Assert.Equal((1, 2, 480), ((int)h.Format, (int)h.NumTracks, (int)h.TicksPerQuarterNote));

		var c = ((TrackChunk)chunks[1]).Events;
		Assert.Equal(new uint[] { 0, 0, 0, 0, 960, 0 }, c.Select(e => e.DeltaTime));
		Assert.Equal("Song", Assert.IsType<SequenceTrackNameMetaEvent>(c[0].Message).Text);
		Assert.Equal("6/8", Assert.IsType<TimeSignatureMetaEvent>(c[1].Message).HumanReadableSignature);
		var key = Assert.IsType<KeySignatureMetaEvent>(c[2].Message);
		Assert.Equal((-3, 1), (key.NumAccidentals, key.KeyMode));
		Assert.Equal(500000, Assert.IsType<SetTempoMetaEvent>(c[3].Message).MicrosecPerQuarterNote);
		Assert.Equal("hello", Assert.IsType<TextMetaEvent>(c[4].Message).Text);
		Assert.IsType<EndOfTrackMetaEvent>(c[5].Message);

		var n = ((TrackChunk)chunks[2]).Events;
		Assert.Equal(new uint[] { 0, 120, 200, 0, 0 }, n.Select(e => e.DeltaTime));
		var on = n.Take(3).Select(e => Assert.IsType<NoteOnMessage>(e.Message)).Select(m => (m.Channel, m.NoteNum, m.Velocity));
		Assert.Equal(new[] { (1, 60, 100), (1, 64, 90), (1, 60, 0) }, on);
		var off = Assert.IsType<NoteOffMessage>(n[3].Message);
		Assert.Equal((1, 64), (off.Channel, off.NoteNum));
		Assert.IsType<EndOfTrackMetaEvent>(n[4].Message);
	}

	// each kind of message takes its own number of data bytes: the note after it is read right
	[Theory]
	[InlineData("B0 07 64", 2)]                 // control change
	[InlineData("C0 05", 1)]                    // program change
	[InlineData("D0 40", 1)]                    // channel pressure
	[InlineData("F0 05 7E 7F 09 01 F7", 4)]     // sysex: its length, then data up to F7
	[InlineData("FF 00 02 00 07", 2)]           // sequence number
	[InlineData("FF 00 00", 0)]                 // implied sequence number
	[InlineData("FF 06 03 41 42 43", 3)]        // marker
	[InlineData("FF 09 03 41 42 43", 3)]        // an unlisted meta event (device name)
	[InlineData("FF 00 01 07", 1)]              // sequence number of another length
	public void MessageTakesItsDataLength(string message, int dataLength)
	{
		// A note-on with delta 10 follows the message under test; it is read right only if exactly
		// that message's bytes were consumed.
		var track = Smf.Track(Smf.Ev(0, Smf.Hex(message)), Smf.Ev(10, 0x90, 60, 100), Smf.End);

		var events = ((TrackChunk)OtoMidiReader.SmfReader.Read(Smf.File(480, track))[1]).Events;

		Assert.Equal(3, events.Count);
		Assert.Equal(dataLength, events[0].Message.DataLength);
		var note = Assert.IsType<NoteOnMessage>(events[1].Message);
		Assert.Equal((10u, 60, 100), (events[1].DeltaTime, note.NoteNum, note.Velocity));
		Assert.IsType<EndOfTrackMetaEvent>(events[2].Message);
	}

	[Theory]
	[InlineData("00 3C 64", typeof(InvalidDataException))]                       // data byte, no status yet
	[InlineData("00 90 3C 64 00 FF 01 00 00 3C 00", typeof(InvalidDataException))] // a meta event ends running status
	[InlineData("00 FF 01 7F 41", typeof(EndOfStreamException))]                   // text longer than the file
	public void BrokenTrackThrows(string track, Type exception)
	{
		// The header is well formed and the MTrk length matches the body, so each error comes from
		// the track's own bytes.
		Assert.Throws(exception, () => OtoMidiReader.SmfReader.Read(Smf.File(480, Smf.Hex(track))));
	}
}
