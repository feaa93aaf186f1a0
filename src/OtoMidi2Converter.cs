/*
 * Converts a Standard MIDI File byte array into a list of EventTrack values that hold game note
 * events. SmfToEventTracks reads the chunks, takes the header's division as ticks per quarter
 * note, and walks each track while adding up absolute ticks. It pairs note on and note off per
 * channel into Note values, which _noteToEvent classifies into tap, flick or sustained events by
 * note number and length. Tempo and time signature meta events go into one tick-keyed map shared
 * by all tracks, and every track gets that map afterwards. _invalidateOnError then checks the
 * whole result and empties every track's events on any failure, and _conversionError logs each
 * problem with a measure:beat:tick position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OtoMidi;
using OtoMidiReader;
using OtoEventData;
using Event = OtoEventData.Event;

// assume that MIDI file is constructed as follows:
// resolution: 480 PPQN
// track 0: all events regarding tempo
// track 1: taps in all parts
// track 2: long notes in all parts
// track 3: flicks in all parts
// data symmetry: PART_L[track] = PART_R[track], track = 1, 2, 3
// under such an assumption, simply summing all tracks regarding taps/long notes in both parts would be fine.
public class OtoMidi2Converter
{
    /// <summary>
    /// Used as the clock frequency of every produced sequence and of every OtoTempo built here.
    /// </summary>
    public const int FIXED_SEQUENCE_CLOCK_FREQUENCY = 48000;
    /// <summary>
    /// Written as the clock offset of every produced sequence.
    /// </summary>
    public const int FIXED_SEQUENCE_CLOCK_OFFSET = 0;
    /// <summary>
    /// Track count expected by _invalidateOnError; any other count marks the whole conversion as
    /// failed.
    /// </summary>
    public const int FIXED_NUM_TRACKS = 4;

    /// <summary>
    /// Note numbers that _noteToEvent matches against; any number outside this mapping becomes an
    /// invalid event.
    /// </summary>
    public enum NOTE_NUM_MAPPING {
        TAP_NOTE         = 60,
        SUSTAINED_NOTE   = 67,
        DRUMROLL_NOTE    = 1001,
        FLICK_L_NOTE     = 1002,
        FLICK_R_NOTE     = 1003,
        FLICK_U_NOTE     = 65,
        FLICK_D_NOTE     = 64,
    };

    /// <summary>
    /// A note being built or finished from MIDI on/off messages, with tick positions in NoteOn and
    /// NoteOff.
    /// </summary>
    public struct Note {
        public const int INVALID = -1;
        public int Channel;
        public int NoteOn;
        public int NoteOff;
        public int NoteNum;
        public int Velocity;
        public int ProgramNum;
        /// <summary>
        /// Every field is -1, so a NoteOn equal to INVALID means the channel has no open note.
        /// </summary>
        public static Note Invalid {
            get {
                return new Note {
                    Channel     = INVALID,
                    NoteOn      = INVALID,
                    NoteOff     = INVALID,
                    NoteNum     = INVALID,
                    Velocity    = INVALID,
                    ProgramNum  = INVALID,
                };
            }
        }

        /// <summary>
        /// Used inside conversion error messages to show the offending note.
        /// </summary>
        public override string ToString () 
        {
            return "{Channel = " + Channel + ", NoteOn = " + NoteOn + ", NoteOff = " + NoteOff + ", NoteNum = " + NoteNum + ", Velocity = " + Velocity + ", ProgramNum = " + ProgramNum +"}";
        }
    };

    /// <summary>
    /// Per-track conversion result: the event sequence plus counters filled in while the track is
    /// parsed.
    /// </summary>
    public struct EventTrack 
    {
        public OtoEventData.EventSequence Sequence;
        /// <summary>
        /// Counted during parsing; any non-zero value makes _invalidateOnError empty all tracks.
        /// </summary>
        public int   NumErrors;
        /// <summary>
        /// Taken from the tempo entry that is current when the track's events run out.
        /// </summary>
        public float BeatsPerMinute;
        public int   NumTapNotes;
        public int   NumSustainedNotes;
        public int   NumDrumrollNotes;
        public int   NumFlickNotes;
        /// <summary>
        /// The drumroll count is included, and a total below 1 is treated as an empty track by
        /// _invalidateOnError.
        /// </summary>
        public int NumTotalNotes {
            get { return NumTapNotes + NumSustainedNotes + NumDrumrollNotes + NumFlickNotes; }
        }

        /// <summary>
        /// Zeroes the counters only; Sequence is left as it is.
        /// </summary>
        public void Initialize()
        {
            NumErrors = 0;
            BeatsPerMinute = 0f;
            NumTapNotes = 0;
            NumSustainedNotes = 0;
            NumDrumrollNotes = 0;
            NumFlickNotes = 0;
        }
        public string DataComment
        {
            get { return "total notes = " + NumTotalNotes + " (tap " + NumTapNotes + "/long " + NumSustainedNotes + "/flick " + NumFlickNotes + "), BPM = " + BeatsPerMinute + ", errors = " + NumErrors; }
        }
    }

    /// <summary>
    /// The OtoTempo is always created with FIXED_SEQUENCE_CLOCK_FREQUENCY, and sampleRate is only
    /// applied afterwards through SampleRate.
    /// </summary>
    protected static OtoTempo _otoTempo(SetTempoEvent tempo, int sampleRate = FIXED_SEQUENCE_CLOCK_FREQUENCY)
    {
        var otoTempo = OtoTempo.CreateOtoTempo(FIXED_SEQUENCE_CLOCK_FREQUENCY, tempo.ticksPerQuarterNote, tempo.microsecPerQuarterNote, tempo.timeSignatureNumerator, tempo.timeSignatureDenominator);
        otoTempo.SampleRate = sampleRate;
        return otoTempo;
    }

    /// <summary>
    /// Turns an absolute tick into a 1-based measure and beat plus a 0-based tick within the beat
    /// for the log message. For example, if TicksPerBeat were 480 with a 4/4 signature, tick 2500
    /// gives 1920 ticks per measure, measure 2, remainder 580, beat 2 and tick 100, printed as
    /// 2:2:100.
    /// </summary>
    protected static void _conversionError(SetTempoEvent tempo, int trackNum, int tick, string message)
    {
        OtoTempo otoTempo = _otoTempo(tempo);

        float ticksPerMeasure = otoTempo.TicksPerBeat * tempo.timeSignatureNumerator;
        int measure = tick / (int)(ticksPerMeasure) + 1;
        int beatsTick = tick % (int)ticksPerMeasure;
        float beats = beatsTick / otoTempo.TicksPerBeat;
        int ticks = beatsTick % (int)otoTempo.TicksPerBeat;
        int beat  = (int)Mathf.Floor(beats) + 1;
        string loc = measure + ":" + beat + ":" + ticks;

        Debug.LogError(
            "Yubifu Conversion Error: " +
            "track = " + trackNum + ", " +
            "position = " + loc + " (measure:beat:tick), " +  
            "tick = " + tick + ", " + 
            "PPQN = " + otoTempo.TicksPerQuarterNote + ", " +
            "time signature = " + tempo.timeSignatureNumerator + "/" + tempo.timeSignatureDenominator + ", " +
            "BPM = " + otoTempo.BeatsPerMinute + ", " +
            "detail: " + message);
    }

    /// <summary>
    /// Checks the finished track list as a whole and, on any failure, clears the events of every
    /// track rather than only the faulty one.
    /// </summary>
    protected static List<EventTrack> _invalidateOnError(List<EventTrack> evTracks)
    {
        // Used for messages that belong to no particular track's tempo: 4/4, 480 ticks per quarter
        // note.
        SetTempoEvent t = DefaultTempo();

        bool isIrregularNumTracks = (evTracks.Count != FIXED_NUM_TRACKS);
        bool anyTracksHaveErrors = evTracks.Any(track=> track.NumErrors > 0);
        bool trackSequenceNotHaveFixedTempo = false;
        bool trackResolutionNotMultipleOf480 = false;

        if (isIrregularNumTracks)
            _conversionError(t, 0, 0, "Number of tracks = " + evTracks.Count + ". Please fix the SMF file to have exactly 4 tracks.");

        bool anyTracksHaveIrregularSize = false;
        for (int trackNum = 0; trackNum < evTracks.Count; trackNum++)
        {
            EventTrack track = evTracks[trackNum];
            EventSequence evSeq = track.Sequence;

            // Messages number tracks from 1.
            int realTrackNum = trackNum + 1;

            if (track.NumTotalNotes < 1) {
                _conversionError(t, realTrackNum, 0, "track " + realTrackNum + " contains no notes");
                anyTracksHaveIrregularSize = true;
            }

            // Every track carries the same tempo map array, so this test gives the same answer for
            // each track. A tempo or time signature event at a tick other than 0 adds a second
            // entry and fails it.
            if(evSeq.tempoMap.Length != 1)
            {
                trackSequenceNotHaveFixedTempo = true;
                _conversionError(t, realTrackNum, 0, "track " + realTrackNum + " has non-fixed tempo. Please use single tempo for whole sequence.");
            }
            else
            {
                SetTempoEvent tempo = evSeq.tempoMap[0];

                int tpqnRemainder = tempo.ticksPerQuarterNote % 480;
                // Because the map is shared, each iteration computes the same value here.
                trackResolutionNotMultipleOf480 = (tpqnRemainder != 0);
                if(trackResolutionNotMultipleOf480)
                    _conversionError(tempo, realTrackNum, 0, "track " + realTrackNum + " has non-480-aligned ticks per quarter note " + tempo.ticksPerQuarterNote + ". Please specify multiple of 480 as the ticks resolution.");
            }
        }
		
        bool gotErrors = (isIrregularNumTracks || anyTracksHaveErrors || anyTracksHaveIrregularSize || trackSequenceNotHaveFixedTempo || trackResolutionNotMultipleOf480);
        if (gotErrors)
        {
            // EventTrack is a struct, so the changed copy has to be stored back into the list for
            // the change to take effect.
            for (int trackNum = 0; trackNum < evTracks.Count; trackNum++) {
                EventTrack track = evTracks[trackNum];
                track.Sequence.events = null;
                evTracks[trackNum] = track;
            }
            _conversionError(t, 0, 0, "sequence events in the OtoJsonContainer asset are suppressed due to the conversion error(s)");
        }
        // Returns the same list instance, changed in place.
        return evTracks;
    }

    /// <summary>
    /// Validates one paired note and maps it to a game event; on any failed check the returned
    /// event type is INVALID, and the caller counts that as an error.
    /// </summary>
    protected static Event _noteToEvent(SetTempoEvent tempo, Note note, int ticksPerQuarterNote, int trackNum)
    {
        bool goodOn  = (note.NoteOn  >= 0);
        bool goodOff = (note.NoteOff >= 0);
        bool notInverted = (note.NoteOff >= note.NoteOn);
        bool goodNote = false;
        bool goodNoteLength = false;
        bool goodTimingForEveryone = false;
        int noteLength = note.NoteOff - note.NoteOn;

        // Grid size for the quantization check: at 480 ticks per quarter note this is 20 ticks, so
        // NoteOn and NoteOff must both be multiples of 20.
        uint divisionOf32thNote = (uint)tempo.ticksPerQuarterNote / 24;
        uint divisionRemainder = (uint)tempo.ticksPerQuarterNote % 8;
        uint remainderNoteNum = (uint)note.NoteOn % divisionOf32thNote;
        uint remainderNoteOff = (uint)note.NoteOff % divisionOf32thNote;

        string msgNot32th = "note is not quantized to 32th note. length = " + noteLength + ", note = " + note; 
        // Only the first grid violation is reported, and the NoteOn check is skipped when NoteOn
        // is still -1.
        if (goodOn && remainderNoteNum != 0)
            _conversionError(tempo, trackNum, note.NoteOn,  msgNot32th);
        else if (goodOff && remainderNoteOff != 0)
            _conversionError(tempo, trackNum, note.NoteOff, msgNot32th);
        else
            goodTimingForEveryone = true; // good divisions of quantized notes, hopefully not-continued notes into next beat.

        // NoteOn is still -1 when an off arrives on a channel with no open note.
        if (!goodOn)
            _conversionError(tempo, trackNum, note.NoteOff, "Note Off without Note On detected");
        if (!notInverted)
            _conversionError(tempo, trackNum, note.NoteOn,  "inverted Note On/Off");

        // A tap or flick must last exactly this long: 60 ticks at 480 ticks per quarter note. The
        // caller passes the division from the same tempo entry as tempo.
        int tapNoteThreshold = ticksPerQuarterNote/8;
        int flickNoteThreshold = (int)(ticksPerQuarterNote * 3f/4f);  //  720 tick / (960 tick / beat) = 0.75000 beat ~     4th notes at 120 BPM
        // A sustained note must last at least this long: 360 ticks at 480 ticks per quarter note.
        int sustainedNoteThreshold = (int)(ticksPerQuarterNote * 3f/4f);  //  720 tick / (960 tick / beat) = 0.75000 beat ~     4th notes at 120 BPM

        Event evOut;
        evOut = new Event ();
        // Starts as INVALID so that any path which sets no type returns an invalid event.
        evOut.type = EVENT_TYPE.INVALID;

        switch ((NOTE_NUM_MAPPING)note.NoteNum) 
        {
            case NOTE_NUM_MAPPING.TAP_NOTE:
            case NOTE_NUM_MAPPING.FLICK_L_NOTE:
            case NOTE_NUM_MAPPING.FLICK_R_NOTE:
            case NOTE_NUM_MAPPING.FLICK_U_NOTE:
            case NOTE_NUM_MAPPING.FLICK_D_NOTE:
                
                // Flicks follow the same exact-length rule as taps.
                goodNoteLength = (noteLength == tapNoteThreshold);

                if (goodNoteLength) {
                    switch ((NOTE_NUM_MAPPING)note.NoteNum) {
                        case NOTE_NUM_MAPPING.TAP_NOTE:     evOut.type = EVENT_TYPE.TAP_NOTE;  break;
                        case NOTE_NUM_MAPPING.FLICK_L_NOTE: evOut.type = EVENT_TYPE.FLICK_NOTE_L; break;
                        case NOTE_NUM_MAPPING.FLICK_R_NOTE: evOut.type = EVENT_TYPE.FLICK_NOTE_R; break;
                        case NOTE_NUM_MAPPING.FLICK_U_NOTE: evOut.type = EVENT_TYPE.FLICK_NOTE_U; break;
                        case NOTE_NUM_MAPPING.FLICK_D_NOTE: evOut.type = EVENT_TYPE.FLICK_NOTE_D; break;
                    }
                    // Taps and flicks become zero-length spans at the note's start tick.
                    evOut.spans.from = note.NoteOn;
                    evOut.spans.to   = note.NoteOn;
                    goodNote = true;
                } else {
                    _conversionError(tempo, trackNum, note.NoteOn,  "invalid tap note length = " + noteLength);
                }

            break;
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE:

                goodNoteLength = (noteLength >= sustainedNoteThreshold);
                if (goodNoteLength) {
                    evOut.type = EVENT_TYPE.SUSTAINED_NOTE;
                    // A sustained note keeps its full span from NoteOn to NoteOff.
                    evOut.spans.from = note.NoteOn;
                    evOut.spans.to   = note.NoteOff;
                    goodNote = true;
                } else {
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + noteLength );
                }

            break;
            // goodNoteLength stays false here, so the event ends up INVALID.
            default:
                // unsupported note detected! compatibility is at stake here.
                _conversionError(tempo, trackNum, note.NoteOn,  "invalid note number = " + note.NoteNum);
            break;
        }

        // invalidate note if conversion error happened.
        bool goodEvent = (goodOn && goodOff && notInverted && goodNote && goodTimingForEveryone && goodNoteLength && goodNote);
        // A failed check overrides any type that was set above.
        if (!goodEvent)
            evOut.type = EVENT_TYPE.INVALID ;

        return evOut;
    }

	/// <summary>
	/// 1,000,000 microseconds per quarter note is 60 BPM under the MIDI tempo rule (60,000,000 /
	/// value). This is also the tick-0 entry that seeds the tempo map.
	/// </summary>
	public static SetTempoEvent DefaultTempo()
	{
        SetTempoEvent setTempo;
        setTempo = new SetTempoEvent ();
        setTempo.type = EVENT_TYPE.SET_TEMPO;
        setTempo.spans.from = 0;
        setTempo.spans.to   = 0;
        setTempo.timeSignatureNumerator = 4;
        setTempo.timeSignatureDenominator = 4;
        setTempo.ticksPerQuarterNote = 480;
        setTempo.microsecPerQuarterNote = 1000 * 1000;
		return setTempo;
	}

	/// <summary>
	/// Parses the SMF data chunk by chunk. Tempo state is kept across tracks, while the note
	/// buffers and the tick counter start over for each track.
	/// </summary>
	public static List<EventTrack> SmfToEventTracks (byte[] smfData)
	{
		var chunks = SmfReader.Read (smfData);

		Validators.Register();

		var _buf = new List<EventTrack> ();

		// Keyed by absolute tick and ordered by it, so the final tempo map comes out sorted by
		// time.
		var tempoEvents = new SortedDictionary<uint, SetTempoEvent>();
        // Key of the entry that is current. It is not reset between tracks, so a track starts from
        // the last entry set by earlier tracks.
        uint tempoTick = 0;
        var defaultTempo = DefaultTempo();
		tempoEvents [tempoTick] = defaultTempo;
        int evTracksCount = 0;
		int totalTracksCount = 0;

		Messages.DebugLog ("Chunk_Length:"+chunks.Count);

        foreach (var c in chunks) {
            uint deltaTime = 0;
            if (c is HeaderChunk) {

				Messages.DebugLog ("HEADER");

				var h = (HeaderChunk)c;

				// The header's division is stored in the tick-0 entry, and later entries copy from
				// the current entry, so they inherit it.
				var tempoEvent = tempoEvents [0];
				tempoEvent.ticksPerQuarterNote = h.Division;
				tempoEvents [0] = tempoEvent;

            } else if (c is TrackChunk) {
				var trk = (TrackChunk)c;

				var evList = new List<Event> ();

				EventTrack eventTrack;
				eventTrack = new EventTrack ();

				//header track entry[0]
				int headerTrackNum = 0;
				// If the first stored track holds nothing but its end marker, numbering shifts
				// down by one. For example, the second track then gets (1 + 1) - 1 = 1 instead of
				// 2.
				if (_buf.Count > 0) {
					if (_buf [0].Sequence.events.Length == 1) {
						if (_buf [0].Sequence.events [0].type == EVENT_TYPE.END_OF_SEQUENCE) {
							headerTrackNum = 1;
						}
					}
				}

				//track number
				int trackNum = (evTracksCount + 1) - headerTrackNum;

				Messages.DebugLog ("Track" + trackNum+"_"+headerTrackNum);

				// One slot per MIDI channel (0-15) for open notes and program numbers.
				int maxNotes = 16;
				Note[] noteBuf = new Note[maxNotes];
				int[] programBuf = new int[maxNotes];
				// The most recently started note on any channel, used to detect notes from
				// different channels overlapping.
				Note longNote = Note.Invalid;

				for (int i = 0; i < maxNotes; i++) {
					noteBuf [i] = Note.Invalid;
					programBuf [i] = -1;
				}

				foreach (var e in trk.Events) {
					var msg = e.Message;
					// Delta times are summed into the absolute tick within this track.
					deltaTime += e.DeltaTime;

					if(msg is SetTempoMetaEvent) {
						var m = (SetTempoMetaEvent)msg;
						// The new entry starts from the current entry's values, so the division
						// and time signature carry forward. An event at the same tick overwrites
						// the existing entry.
						var tempo = tempoEvents [tempoTick];
						tempo.spans.from = (int)deltaTime;
						tempo.spans.to   = (int)deltaTime;
						tempo.microsecPerQuarterNote = m.MicrosecPerQuarterNote;

						uint division32thNote = (uint)tempo.ticksPerQuarterNote / 8;
						// A division that is not a multiple of 8 counts as a track error but is
						// still recorded.
						uint remainder = (uint)tempo.ticksPerQuarterNote % 8;
						if (remainder != 0) {
							_conversionError(tempo, trackNum, (int)deltaTime, "division (or resolution, ticks per quarter note) is not multiple of 8");
							eventTrack.NumErrors += 1;
						}

						tempoTick = deltaTime;
						tempoEvents [tempoTick] = tempo;
                    } else if (msg is TimeSignatureMetaEvent) {
                        var m = (TimeSignatureMetaEvent)msg;
						var tempo = tempoEvents [tempoTick];
						tempo.spans.from = (int)deltaTime;
						tempo.spans.to   = (int)deltaTime;
						tempo.timeSignatureNumerator	 = m.Numerator;
						tempo.timeSignatureDenominator = m.HumanReadableDenominator;
						tempoTick = deltaTime;
						tempoEvents [tempoTick] = tempo;
                    } else if (msg is NoteMessage) {

						var m = (NoteMessage)msg;
						var tempo = tempoEvents [tempoTick];

						int ch = m.Channel;
						Note note = noteBuf [ch];
						// Stored 1-based; longNote.Channel uses the same numbering, so the
						// comparisons below match.
						note.Channel = ch + 1;
						note.NoteNum = m.NoteNum;
						note.Velocity = m.Velocity;
						Messages.DebugLog ("TypeCha:"+m.Channel+" note: cha "+note.Channel+": noteNm"+note.NoteNum+": velo "+note.Velocity);

						// In MIDI, a note on with velocity 0 is treated as a note off.
						bool velocityZeroMeansOff = (m is NoteOnMessage && m.Velocity == 0);
						if (m is NoteOffMessage || velocityZeroMeansOff) {
							var tempoEv = tempoEvents [tempoTick];
							note.NoteOff = (int)deltaTime;

							// Another channel's note is still open, which is reported, but this
							// note is still converted.
							if (longNote.NoteOn != Note.INVALID && longNote.Channel != note.Channel) {
								_conversionError (tempo, trackNum, (int)deltaTime, "inter-channel overlapped Note Off detected. preceding note = " + longNote + ", overlapping note = " + note);
								eventTrack.NumErrors += 1;
							}

							// Conversion uses the division of the current tempo entry; the off
							// message's note number overwrites the stored one and is not checked
							// against the on.
							Event ev2 = _noteToEvent(tempo, note, tempoEv.ticksPerQuarterNote, trackNum);
							evList.Add (ev2);

							// The classified type updates the per-track counters, and INVALID
							// events are still added to the list.
							switch(ev2.type)
							{
							case EVENT_TYPE.TAP_NOTE:        eventTrack.NumTapNotes       += 1; break;
							case EVENT_TYPE.FLICK_NOTE_L:
							case EVENT_TYPE.FLICK_NOTE_R:
							case EVENT_TYPE.FLICK_NOTE_U:
							case EVENT_TYPE.FLICK_NOTE_D:
								                                   eventTrack.NumFlickNotes     += 1; break;
							case EVENT_TYPE.SUSTAINED_NOTE:  eventTrack.NumSustainedNotes += 1; break;
							case EVENT_TYPE.DRUMROLL_NOTE:   eventTrack.NumDrumrollNotes  += 1; break;

                            // count all errors
							case EVENT_TYPE.INVALID:
								eventTrack.NumErrors += 1; 
								break;
							}

							// Resetting both frees this channel's slot (written back below) and
							// clears the cross-channel tracker.
							note = Note.Invalid;
							longNote = Note.Invalid;

						} else if (m is NoteOnMessage) {
							// Either overlap case only logs an error and leaves this note
							// unstarted, so its later off will fail as an off without an on.
							if (longNote.NoteOn != Note.INVALID && longNote.Channel != note.Channel) {
								_conversionError (tempo, trackNum, (int)deltaTime, "inter-channel overlapped Note Off detected. preceding note = " + longNote + ", overlapping note = " + note);
								eventTrack.NumErrors += 1; 
							} else if (note.NoteOn != Note.INVALID) {
								_conversionError (tempo, trackNum, (int)deltaTime, "same-channel overlapped Note On detected");
								eventTrack.NumErrors += 1; 
							} else {
								// The program number last set on this channel is attached when the
								// note starts.
								note.NoteOn = (int)deltaTime;
								note.ProgramNum = programBuf [ch];
								longNote = note;
							}
						}

						// Note is a struct copy, so the slot must be written back for the change
						// to persist.
						noteBuf [ch] = note;

					} else if (msg is ProgramChangeMessage) {
						var m = (ProgramChangeMessage)msg;
						int ch = m.Channel;
						// Applies to notes that start after this message on the same channel.
						programBuf [ch] = m.ProgramNum;

					} else if (msg is EndOfTrackMetaEvent) {
						// Tempo and time signature events are not added to evList, so a track
						// holding only those ends up with just this marker.
						Event endEvent;
						endEvent = new Event ();
						endEvent.type = EVENT_TYPE.END_OF_SEQUENCE;
						endEvent.spans.from = (int)deltaTime;
						endEvent.spans.to   = (int)deltaTime;
						evList.Add (endEvent);

					}

				}

				eventTrack.Sequence.clockFrequency = FIXED_SEQUENCE_CLOCK_FREQUENCY;
				eventTrack.Sequence.clockOffset    = FIXED_SEQUENCE_CLOCK_OFFSET;
				eventTrack.Sequence.events = evList.ToArray ();

				// Because tempoTick carries over, this entry may have been set by an earlier
				// track.
				var latestTempo = tempoEvents [tempoTick];

				var otoTempo = OtoTempo.CreateOtoTempo (FIXED_SEQUENCE_CLOCK_FREQUENCY, latestTempo.ticksPerQuarterNote, latestTempo.microsecPerQuarterNote, latestTempo.timeSignatureNumerator, latestTempo.timeSignatureDenominator);
				otoTempo.SampleRate = eventTrack.Sequence.clockFrequency;
				eventTrack.BeatsPerMinute = otoTempo.BeatsPerMinute;

				_buf.Add (eventTrack);
				evTracksCount += 1;



			} else {
				// Any chunk that is neither a header nor a track is logged; totalTracksCount gives
				// its index among all chunks.
				Messages.DebugLog ("DummyTempo");
				SetTempoEvent setTempo = DefaultTempo();
                _conversionError(setTempo, 0, 0, "Broken SMF file. chunk index = " + totalTracksCount);
            }

			totalTracksCount += 1;
        }

		//header track verify[0]
		if (_buf.Count > 0) {
			// A first track that holds only the end marker, for example one with only tempo data,
			// is dropped from the result.
			if (_buf [0].Sequence.events.Length == 1) {
				if (_buf [0].Sequence.events [0].type == EVENT_TYPE.END_OF_SEQUENCE) {
					_buf.RemoveAt (0);
				}
			}
		}
		
        // Values come out in ascending tick order.
        SetTempoEvent[] events = tempoEvents.Values.ToArray();

        // adopt all common tempo events into all tracks
        for(int i = 0; i < _buf.Count; ++i) {
            EventTrack ev = _buf[i];
            // Every track gets a reference to the same array.
            ev.Sequence.tempoMap = events;
            _buf[i] = ev;
        }

        // Any failure found here empties every track's events before the list is returned.
        _buf = _invalidateOnError (_buf);

        return _buf;
    }


}
