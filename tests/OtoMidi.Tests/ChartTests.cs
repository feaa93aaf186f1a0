/*
 * Builds small standard MIDI files with Smf and feeds them to the three chart converters. Each
 * test checks the events a converter makes, its note counts, or the error lines written to Debug.
 * V1 takes the note kind from the program change, while V2 and V3 take it from the note number,
 * and V3 also ties each note number to a lane. In the V2 and V3 error cases, a rule broken in one
 * track leaves every track without events.
 */
using System.Linq;
using OtoEventData;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class ChartTests
{
	// a valid 4-lane chart track: tap lane 1, flick down lane 2 (same tick), long lane 3, flick up lane 4
	static byte[] LaneTrack() { return Smf.Notes((60, 0, 60), (76, 0, 60), (91, 480, 480), (98, 960, 60)); }

	/// <summary>
	/// Writes each event as type@from-to, separated by spaces.
	/// </summary>
	static string Types(Event[] events) { return string.Join(" ", events.Select(e => e.type + "@" + e.spans.from + "-" + e.spans.to)); }

	[Fact]
	public void V1NoteKindByProgram()
	{
		// Programs 0, 1 and 2 give a tap, a sustained note and a drumroll. Deltas add up, so 60 +
		// 420 puts note 62 at 480. Note 62 ends on a Note On with velocity 0, which MIDI reads as
		// a Note Off.
		var notes = Smf.Track(
			Smf.Ev(0, 0xC0, 0), Smf.Ev(0, 0x90, 60, 100), Smf.Ev(60, 0x80, 60, 0),
			Smf.Ev(0, 0xC0, 1), Smf.Ev(420, 0x90, 62, 100), Smf.Ev(480, 0x90, 62, 0),
			Smf.Ev(0, 0xC0, 2), Smf.Ev(0, 0x90, 64, 100), Smf.Ev(480, 0x80, 64, 0),
			Smf.End);

		var seqs = OtoMidiConverter.SmfToEventSequences(Smf.File(480, Smf.Conductor(), notes));

		var seq = Assert.Single(seqs);
		// The end event sits where the last note ends, at 1440.
		Assert.Equal("TAP_NOTE@0-0 SUSTAINED_NOTE@480-960 DRUMROLL_NOTE@960-1440 END_OF_SEQUENCE@1440-1440", Types(seq.events));
		var tempo = Assert.Single(seq.tempoMap);
		// 500000 microseconds per quarter note is 120 BPM, and the plain conductor gives 4/4.
		Assert.Equal((480, 500000, 4, 4), (tempo.ticksPerQuarterNote, tempo.microsecPerQuarterNote, tempo.timeSignatureNumerator, tempo.timeSignatureDenominator));
	}

	[Fact]
	public void V1NoteOffWithoutNoteOnIsInvalid()
	{
		var notes = Smf.Track(Smf.Ev(0, 0x80, 60, 0), Smf.End);

		var seq = OtoMidiConverter.SmfToEventSequences(Smf.File(480, Smf.Conductor(), notes))[0];

		Assert.Equal(EVENT_TYPE.INVALID, seq.events[0].type);
	}

	[Fact]
	public void V2FourTracks()
	{
		var t = Smf.Notes((60, 0, 60), (67, 480, 480), (65, 960, 60), (64, 1440, 60));

		var tracks = OtoMidi2Converter.SmfToEventTracks(Smf.File(480, Smf.Conductor(), t, t, t, t));

		Assert.Equal(4, tracks.Count);
		foreach (var tr in tracks)
		{
			// The last note starts at 1440 and lasts 60 ticks, so the end event lands at 1500.
			Assert.Equal("TAP_NOTE@0-0 SUSTAINED_NOTE@480-960 FLICK_NOTE_U@960-960 FLICK_NOTE_D@1440-1440 END_OF_SEQUENCE@1500-1500", Types(tr.Sequence.events));
			Assert.Equal((0, 1, 1, 2, 120f), (tr.NumErrors, tr.NumTapNotes, tr.NumSustainedNotes, tr.NumFlickNotes, tr.BeatsPerMinute));
		}
	}

	[Fact]
	public void V2NotesHeldOnTwoChannelsAreAnError()
	{
		// Note 60 is held on channels 0 and 1 (status 0x90 and 0x91) at the same time.
		var chord = Smf.Track(Smf.Ev(0, 0x90, 60, 100), Smf.Ev(0, 0x91, 60, 100), Smf.Ev(60, 0x80, 60, 0), Smf.Ev(0, 0x81, 60, 0), Smf.End);
		var t = Smf.Notes((60, 0, 60));
		Debug.Lines.Clear();

		var tracks = OtoMidi2Converter.SmfToEventTracks(Smf.File(480, Smf.Conductor(), chord, t, t, t));

		Assert.Contains(Debug.Lines, l => l.Contains("track = 1,") && l.Contains("inter-channel overlapped"));
		Assert.All(tracks, tr => Assert.Null(tr.Sequence.events));
	}

	[Fact]
	public void V3FourLanes()
	{
		var t = LaneTrack();

		var tracks = OtoMidi3Converter.SmfToEventTracks(Smf.File(480, Smf.Conductor(), t, t, t, t));

		Assert.Equal(4, tracks.Count);
		foreach (var tr in tracks)
		{
			var evs = tr.Sequence.events;
			// The tap and the down flick both start at 0, and the end lands at 1020, the up
			// flick's 960 plus 60.
			Assert.Equal("TAP_NOTE@0-0 FLICK_NOTE_D@0-0 SUSTAINED_NOTE@480-960 FLICK_NOTE_U@960-960 END_OF_SEQUENCE@1020-1020", Types(evs));
			// lineNum is zero-based, one per lane.
			Assert.Equal(new[] { 0, 1, 2, 3 }, evs.Take(4).Select(e => e.lineNum));
			Assert.Equal((0, 1, 1, 3, 2, 120f), (tr.NumErrors, tr.NumTapNotes, tr.NumSustainedNotes, tr.NumSustainedNoteCount, tr.NumFlickNotes, tr.BeatsPerMinute));
		}
	}

	// a note that breaks a rule in track 1, in 6/8: a measure is 1440 ticks, a beat (an eighth) 240
	[Theory]
	[InlineData(60, 1920, 80, "2:3:0", "invalid tap note length = 80")]
	[InlineData(67, 1920, 240, "2:3:0", "invalid long note length = 240")]
	[InlineData(61, 1920, 60, "2:3:0", "invalid note number = 61")]
	[InlineData(60, 1930, 60, "2:3:10", "note is not quantized to 32th note")]
	[InlineData(86, 600, 60, "1:3:120", "same-channel overlapped Note On detected")]    // lane 3, in the long note
	public void V3NoteRuleMessage(int note, int on, int len, string position, string detail)
	{
		var t = LaneTrack();
		var bad = Smf.Notes((60, 0, 60), (76, 0, 60), (91, 480, 480), (98, 960, 60), (note, on, len));
		Debug.Lines.Clear();

		// Conductor(6, 3) gives 6/8, since MIDI stores the denominator as a power of two (2^3 =
		// 8).
		var tracks = OtoMidi3Converter.SmfToEventTracks(Smf.File(480, Smf.Conductor(6, 3), bad, t, t, t));

		// Tick 1920 lies 480 into measure 2, which is beat 3 of 240 ticks, at tick 0, so 2:3:0.
		// 600 gives 1:3:120. 1930 is 10 past a 60-tick 32nd-note step.
		Assert.Contains(Debug.Lines, l => l.Contains("track = 1, position = " + position + " (measure:beat:tick), tick = " + on + ",") && l.Contains(detail));
		Assert.True(tracks[0].NumErrors > 0);
		Assert.All(tracks, tr => Assert.Null(tr.Sequence.events));
	}

	[Theory]
	[InlineData("three tracks", "Number of tracks = 3.")]
	[InlineData("tempo change", "track 1 has non-fixed tempo")]
	[InlineData("240 ticks", "has non-480-aligned ticks per quarter note 240")]
	[InlineData("empty track", "track 4 contains no notes")]
	public void V3ChartRuleMessage(string chart, string detail)
	{
		var t = LaneTrack();
		// Three tracks, a tempo change at 1920, a resolution of 240, and a fourth track that holds
		// only its end.
		byte[] smf = chart switch
		{
			"three tracks" => Smf.File(480, Smf.Conductor(), t, t, t),
			"tempo change" => Smf.File(480, Smf.Track(Smf.Tempo(0, 500000), Smf.Tempo(1920, 400000), Smf.End), t, t, t, t),
			"240 ticks" => Smf.File(240, Smf.Conductor(), t, t, t, t),
			_ => Smf.File(480, Smf.Conductor(), t, t, t, Smf.End),
		};
		Debug.Lines.Clear();

		var tracks = OtoMidi3Converter.SmfToEventTracks(smf);

		Assert.Contains(Debug.Lines, l => l.Contains("Conversion Error") && l.Contains(detail));
		Assert.All(tracks, tr => Assert.Null(tr.Sequence.events));
	}
}
