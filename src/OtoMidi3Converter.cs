/*
 * Turns a standard MIDI file into the per-track event sequences of a chart asset. SmfToEventTracks
 * walks the chunks and keeps one tick-keyed tempo map shared by all tracks. It pairs each note on
 * with its note off per line and hands the pair to _noteToEvent, which checks grid, length and
 * note number and picks an event type. Each problem is logged through _conversionError with a
 * measure:beat:tick position and counted on its track. At the end _invalidateOnError judges the
 * whole set and, on any error, clears the events of every track so no partial chart is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Assertions;


public class OtoMidi3Converter
{
	/// <summary>
	/// Every sequence is stamped with this clock rate, and every tempo built here is created at it.
	/// </summary>
	public const int FIXED_SEQUENCE_CLOCK_FREQUENCY = 48000;
	public const int FIXED_SEQUENCE_CLOCK_OFFSET = 0;
	/// <summary>
	/// A song must come out with exactly this many tracks after a leading track with no notes is
	/// dropped.
	/// </summary>
	public const int FIXED_NUM_TRACKS = 4;

	/// <summary>
	/// Note numbers that choose an event type: each line has a tap, up flick, down flick and
	/// sustained number in its own block of twelve (taps at 60, 72, 84, 96); any number
	/// _noteToEvent's switch does not list yields an invalid event.
	/// </summary>
	public enum NOTE_NUM_MAPPING
		: int
	{
		TAP_NOTE1 = 60,
		SUSTAINED_NOTE1 = 67,
		FLICK_U_NOTE1 = 62,
		FLICK_D_NOTE1 = 64,

		TAP_NOTE2 = 72,
		SUSTAINED_NOTE2 = 79,
		FLICK_U_NOTE2 = 74,
		FLICK_D_NOTE2 = 76,

		TAP_NOTE3 = 84,
		SUSTAINED_NOTE3 = 91,
		FLICK_U_NOTE3 = 86,
		FLICK_D_NOTE3 = 88,

		TAP_NOTE4 = 96,
		SUSTAINED_NOTE4 = 103,
		FLICK_U_NOTE4 = 98,
		FLICK_D_NOTE4 = 100,


		DRUMROLL_NOTE = 1001,
	};

	/// <summary>
	/// A note being built while a track is read: ticks of its note on and note off, its line (also
	/// stored in Channel) and MIDI values, with INVALID (-1) marking a field whose message has not
	/// come yet.
	/// </summary>
	public struct Note
	{
		public int LineNumber;
		public int Channel;
		public int NoteOn;
		public int NoteOff;
		public int NoteNum;
		public int Velocity;
		public int ProgramNum;

		/* not a number */
		public const int INVALID = -1;

		/// <summary>
		/// A fresh unset note; LineNumber keeps its default 0 until a note message sets it.
		/// </summary>
		public static Note Invalid
		{
			get
			{
				return new Note()
				{
					Channel = INVALID,
					NoteOn = INVALID,
					NoteOff = INVALID,
					NoteNum = INVALID,
					Velocity = INVALID,
					ProgramNum = INVALID,
				};
			}
		}

		public override string ToString()
		{
			return "{Channel = " + Channel + ", NoteOn = " + NoteOn + ", NoteOff = " + NoteOff +
				", NoteNum = " + NoteNum + ", Velocity = " + Velocity + ", ProgramNum = " + ProgramNum + "}";
		}
	};

	/// <summary>
	/// Upper note-number bound of each line, equal to that line's sustained-note number.
	/// </summary>
	private const int LINE1_UPPER = 67;

	private const int LINE2_UPPER = 79;

	private const int LINE3_UPPER = 91;

	private const int LINE4_UPPER = 103;

	/// <summary>
	/// Maps a note number to a line by those bounds: 74 falls in 68 to 79 and gives 1, while
	/// numbers below 60 still give 0 and numbers above 103 give 3.
	/// </summary>
	public static int CheckLineNum(int notenum)
	{
		if (notenum <= LINE1_UPPER)
		{
			return 0;
		}
		else if (LINE1_UPPER < notenum && notenum <= LINE2_UPPER)
		{
			return 1;
		}
		else if (LINE2_UPPER < notenum && notenum <= LINE3_UPPER)
		{
			return 2;
		}
		else
		{
			return 3;
		}
	}

	/// <summary>
	/// Creates the tempo at the fixed clock rate, then sets the sample rate to the one asked for.
	/// </summary>
	protected static OtoTempo _otoTempo(
		OtoEventData.SetTempoEvent tempo,
		int sampleRate = FIXED_SEQUENCE_CLOCK_FREQUENCY)
	{
		var otoTempo = OtoTempo.CreateOtoTempo(
			sampleRate: FIXED_SEQUENCE_CLOCK_FREQUENCY,
			ticksPerQuarterNote: tempo.ticksPerQuarterNote,
			microsecPerQuarterNote: tempo.microsecPerQuarterNote,
			timeSignatureNumerator: tempo.timeSignatureNumerator,
			timeSignatureDenominator: tempo.timeSignatureDenominator);
		otoTempo.SampleRate = sampleRate;
		return otoTempo;
	}

	/// <summary>
	/// Logs an error with the tick turned into measure:beat:tick; with TicksPerBeat 480 and a 4/4
	/// signature a measure is 1920 ticks, so tick 2000 gives measure 2, remainder 80, beat 1 and
	/// tick 80, printed as 2:1:80.
	/// </summary>
	protected static void _conversionError(
		OtoEventData.SetTempoEvent tempo, int trackNum, int tick, string message)
	{
		var t = _otoTempo(tempo, sampleRate: FIXED_SEQUENCE_CLOCK_FREQUENCY);
		float ticksPerMeasure = t.TicksPerBeat * tempo.timeSignatureNumerator;
		int measure = tick / (int)ticksPerMeasure + 1;
		int remTick = tick % (int)ticksPerMeasure;
		float beatf = remTick / t.TicksPerBeat;
		int ticks = remTick % (int)t.TicksPerBeat;
		int beat = (int)Math.Floor(beatf) + 1;
		string positionString = $"{measure}:{beat}:{ticks}";
		Debug.LogError($"Yubifu Conversion Error: track = {trackNum}, position = {positionString} (measure:beat:tick), tick = {tick}, PPQN = {t.TicksPerQuarterNote}, time signature = {tempo.timeSignatureNumerator}/{tempo.timeSignatureDenominator}, BPM = {t.BeatsPerMinute}, detail: {message}");
	}

	/// <summary>
	/// Checks the tracks as a whole: exactly four, none with counted errors, each with at least one
	/// note, each tempo map a single entry, and a ticks-per-quarter-note that is a multiple of 480
	/// (480 and 960 pass, 96 fails); any failure sets every sequence's events to null after logging
	/// the flags.
	/// </summary>
	protected static List<EventTrack> _invalidateOnError(List<EventTrack> evTracks)
	{
		var dummyTempo = DefaultTempo();

		bool invalidNumTracks = !(evTracks.Count == FIXED_NUM_TRACKS);
		bool containsErrorTrack = evTracks.Any(track => track.NumErrors > 0);
		bool nonFixedTempoError = false;
		bool non480AlignedTicksPerQuarterNote = false;

		if (invalidNumTracks)
		{
			_conversionError(dummyTempo, 0, 0, "Number of tracks = " + evTracks.Count + ". Please fix the SMF file to have exactly 4 tracks.");
		}

		// Null トラックがあるか確認しながらエラーチェック
		bool containsNullTrack = false;
		// A track whose tempo map is not a single entry skips the 480 check through continue.
		for (int i = 0; i < evTracks.Count; i++)
		{
			var trk = evTracks[i];
			var seq = trk.Sequence;
			int trkNum = i + 1;

			// ノーツがないか調べる
			if (trk.NumTotalNotes < 1)
			{
				_conversionError(dummyTempo, trkNum, 0, "track " + trkNum + " contains no notes");
				containsNullTrack = true;
			}

			// JSON の track の SetTempo イベントがちょうど一つか調べる
			if (seq.tempoMap.Length != 1)
			{
				// Every track is given the same map in SmfToEventTracks, so one tempo or
				// time-signature change after tick 0 fails this check on all tracks at once.
				nonFixedTempoError = true;
				_conversionError(dummyTempo, trkNum, 0,
					"track " + trkNum + " has non-fixed tempo. Please use single tempo for whole sequence.");
				continue;
			}

			// TicksPerQuarterNote が 480 の倍数になっているか調べる
			var firstTempo = seq.tempoMap[0];
			int ticksAfter480Aligned = firstTempo.ticksPerQuarterNote % 480;
			non480AlignedTicksPerQuarterNote = ticksAfter480Aligned != 0;
			if (non480AlignedTicksPerQuarterNote)
			{
				_conversionError(firstTempo, trkNum, 0,
					"track " + trkNum + $" has non-480-aligned ticks per quarter note {firstTempo.ticksPerQuarterNote}. Please specify multiple of 480 as the ticks resolution.");
			}
		}

		bool hasError = invalidNumTracks || containsErrorTrack || containsNullTrack
			|| nonFixedTempoError || non480AlignedTicksPerQuarterNote;

		if (hasError)
		{
			// XXX: SMF ファイルが出力に必要な条件を満たさないときはシーケンスを削除する
			for (int i = 0; i < evTracks.Count; i++)
			{
				// EventTrack is a struct and the list hands out copies, so each changed track is
				// written back.
				var track = evTracks[i];
				track.Sequence.events = null;
				evTracks[i] = track;
			}

			// XXX: デバッグ用
			Messages.DebugLog("invalidNumTracks=" + invalidNumTracks);
			Messages.DebugLog("containsErrorTrack=" + containsErrorTrack);
			Messages.DebugLog("containsNullTrack=" + containsNullTrack);
			Messages.DebugLog("nonFixedTempoError=" + nonFixedTempoError);
			Messages.DebugLog("non480AlignedTicksPerQuarterNote=" + non480AlignedTicksPerQuarterNote);

			_conversionError(dummyTempo, 0, 0, "sequence events in the OtoJsonContainer asset are suppressed due to the conversion error(s)");
		}

		return evTracks;
	}

	/// <summary>
	/// Turns a note on and note off pair into one event; each failed check logs an error, and the
	/// final test sets the type to INVALID if any check failed, so callers need only look at the
	/// type.
	/// </summary>
	protected static OtoEventData.Event _noteToEvent(OtoEventData.SetTempoEvent tempo, Note note, int ticksPerQuarterNote, int trackNum)
	{
		bool hasNoteOn = note.NoteOn >= 0;
		bool hasNoteOff = note.NoteOff >= 0;
		bool isValidOffTiming = note.NoteOff >= note.NoteOn;
		bool isValidCode = false;
		bool isAligned = false;
		bool isQuantized = false;

		int noteLength = note.NoteOff - note.NoteOn;

		/* ノートの位置が量子化の単位に揃っているか調べる */
		uint quantizeTicks = (uint)tempo.ticksPerQuarterNote / 24;
		uint noteOnRemainder = (uint)note.NoteOn % quantizeTicks;
		uint noteOffRemainder = (uint)note.NoteOff % quantizeTicks;
		string quantizeError = "note is not quantized to 32th note. length = " + noteLength + ", note = " + note;
		if (hasNoteOn && noteOnRemainder != 0)
		{
			_conversionError(tempo, trackNum, note.NoteOn, quantizeError);
		}
		else if (hasNoteOff && noteOffRemainder != 0)
		{
			_conversionError(tempo, trackNum, note.NoteOff, quantizeError);
		}
		else
		{
			isQuantized = true;
		}

		if (!hasNoteOn)
		{
			_conversionError(tempo, trackNum, note.NoteOff, "Note Off without Note On detected");
		}
		if (!isValidOffTiming)
		{
			_conversionError(tempo, trackNum, note.NoteOn, "inverted Note On/Off");
		}

		var ev = new OtoEventData.Event();
		ev.type = OtoEventData.EVENT_TYPE.INVALID;
		ev.lineNum = note.LineNumber;

		// Tap and flick notes must last an eighth of a quarter note (60 ticks at 480); sustained
		// ones need at least three quarters of one (360 at 480).
		int noteTaps = ticksPerQuarterNote / 8;
		int noteShort = (int)(ticksPerQuarterNote * 3 / 4.0f);
		int noteLong = (int)(ticksPerQuarterNote * 3 / 4.0f);

		// The note number alone picks the event type; any number outside the listed cases reaches
		// default and is reported.
		switch ((NOTE_NUM_MAPPING)note.NoteNum)
		{
			case NOTE_NUM_MAPPING.FLICK_D_NOTE4:
			case NOTE_NUM_MAPPING.TAP_NOTE3:
			case NOTE_NUM_MAPPING.FLICK_U_NOTE3:
			case NOTE_NUM_MAPPING.FLICK_D_NOTE3:
			case NOTE_NUM_MAPPING.TAP_NOTE1:
			case NOTE_NUM_MAPPING.FLICK_U_NOTE1:
			case NOTE_NUM_MAPPING.FLICK_D_NOTE1:
			case NOTE_NUM_MAPPING.TAP_NOTE2:
			case NOTE_NUM_MAPPING.FLICK_U_NOTE2:
			case NOTE_NUM_MAPPING.FLICK_D_NOTE2:
			case NOTE_NUM_MAPPING.TAP_NOTE4:
			case NOTE_NUM_MAPPING.FLICK_U_NOTE4:
				// At 480 ticks a 60-tick note is accepted and a 61-tick one is reported; the
				// length only marks the kind and is not kept.
				isValidCode = (note.NoteOff - note.NoteOn) == noteTaps;
				if (isValidCode)
				{
					switch ((NOTE_NUM_MAPPING)note.NoteNum)
					{
						case NOTE_NUM_MAPPING.TAP_NOTE3:
						case NOTE_NUM_MAPPING.TAP_NOTE1:
						case NOTE_NUM_MAPPING.TAP_NOTE2:
						case NOTE_NUM_MAPPING.TAP_NOTE4:
							ev.type = OtoEventData.EVENT_TYPE.TAP_NOTE;
							break;
						case NOTE_NUM_MAPPING.FLICK_U_NOTE3:
						case NOTE_NUM_MAPPING.FLICK_U_NOTE1:
						case NOTE_NUM_MAPPING.FLICK_U_NOTE2:
						case NOTE_NUM_MAPPING.FLICK_U_NOTE4:
							ev.type = OtoEventData.EVENT_TYPE.FLICK_NOTE_U;
							break;
						case NOTE_NUM_MAPPING.FLICK_D_NOTE4:
						case NOTE_NUM_MAPPING.FLICK_D_NOTE3:
						case NOTE_NUM_MAPPING.FLICK_D_NOTE1:
						case NOTE_NUM_MAPPING.FLICK_D_NOTE2:
							ev.type = OtoEventData.EVENT_TYPE.FLICK_NOTE_D;
							break;
					}
					// Tap and flick events are points: both ends hold the note-on tick.
					ev.spans.from = note.NoteOn;
					ev.spans.to = note.NoteOn;    // length は存在しない
					isAligned = true;
				}
				else
				{
					/* invalid tap note length */
					_conversionError(tempo, trackNum, note.NoteOn, "invalid tap note length = " + (note.NoteOff - note.NoteOn));
				}
				break;
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE3:
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE1:
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE2:
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE4:
				// At 480 ticks a note of 360 ticks or more is sustained, while 359 is reported.
				isValidCode = (note.NoteOff - note.NoteOn) >= noteLong;
				if (isValidCode)
				{
					ev.type = OtoEventData.EVENT_TYPE.SUSTAINED_NOTE;
					// Sustained events span from the note on to the note off.
					ev.spans.from = note.NoteOn;
					ev.spans.to = note.NoteOff;
					isAligned = true;
				}
				else
				{
					/* invalid long note length */
					_conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + (note.NoteOff - note.NoteOn));
				}
				break;
			default:
				/* invalid note number */
				_conversionError(tempo, trackNum, note.NoteOn, "invalid note number = " + note.NoteNum);
				break;

		}

		/* エラーならフラグを下ろす */
		if (!hasNoteOn || !hasNoteOff || !isValidOffTiming || !isValidCode || !isQuantized || !isAligned)
		{
			ev.type = OtoEventData.EVENT_TYPE.INVALID;
		}

		return ev;
	}

	/// <summary>
	/// One converted track: its sequence, counts of notes by kind and its error count, where any
	/// error makes _invalidateOnError drop the whole set.
	/// </summary>
	public struct EventTrack
	{
		public OtoEventData.EventSequence Sequence;
		public int NumErrors;
		public float BeatsPerMinute;
		public string fileName;

		public int NumTapNotes;
		public int NumSustainedNotes;
		/// <summary>
		/// Weighted count of sustained notes: each adds its length in quarter notes rounded up,
		/// plus 2.
		/// </summary>
		public int NumSustainedNoteCount;
		public int NumDrumrollNotes;
		public int NumFlickNotes;
		public int ticksPerQuarter;

		/// <summary>
		/// A track for which this is 0 fails _invalidateOnError's empty-track check.
		/// </summary>
		public int NumTotalNotes
		{
			get
			{
				return NumTapNotes + NumSustainedNotes + NumDrumrollNotes + NumFlickNotes;
			}
		}

		public void Initialize()
		{
			fileName = string.Empty;
			NumErrors = 0;
			BeatsPerMinute = 0.0f;

			NumTapNotes = 0;
			NumSustainedNotes = 0;
			NumSustainedNoteCount = 0;
			NumDrumrollNotes = 0;
			NumFlickNotes = 0;
		}

		/// <summary>
		/// Summary whose total is taps plus the weighted sustained count, leaving flicks out.
		/// </summary>
		public string DataComment
		{
			get
			{

				// 13000登録用
				int longTotal = NumSustainedNoteCount;
				int total = NumTapNotes + longTotal;
				return "fileName =" + fileName + ", total notes = " + total + ", ticPer = " + ticksPerQuarter +
					" (tap " + NumTapNotes + "/long " + NumSustainedNotes + ", longTotal" + longTotal + "/flick " + NumFlickNotes +
					"), BPM = " + BeatsPerMinute + ", errors = " + NumErrors;
			}
		}
	};

	/// <summary>
	/// Tempo in force until the file sets its own (4/4 at 480 ticks per quarter note); it seeds
	/// tick 0 of the map and formats positions in messages that have no track tempo.
	/// </summary>
	public static OtoEventData.SetTempoEvent DefaultTempo()
	{
		var tempo = new OtoEventData.SetTempoEvent();
		tempo.type = OtoEventData.EVENT_TYPE.SET_TEMPO;
		tempo.spans.from = 0;    // XXX : thanks for no range data
		tempo.spans.to = 0;      // XXX : thanks for no range data
		tempo.timeSignatureNumerator = 4;
		tempo.timeSignatureDenominator = 4;
		tempo.ticksPerQuarterNote = 480;
		tempo.microsecPerQuarterNote = 1000000;    // 60 BPM
		return tempo;
	}
	/// <summary>
	/// Reads the chunks in file order, making one EventTrack per track chunk; afterwards a leading
	/// track with no notes is removed, every remaining track gets the full tempo map, and
	/// _invalidateOnError gives the final verdict.
	/// </summary>
	public static List<EventTrack> SmfToEventTracks(byte[] smfData)
	{
		var chunks = OtoMidiReader.SmfReader.Read(smfData);
		OtoEventData.Validators.Register();

		var tracks = new List<EventTrack>();

		// XXX: キーが uint である必要はない
		// XXX: 実はこれって tick → tempo なハッシュテーブル？
		var tempos = new SortedDictionary<uint, OtoEventData.SetTempoEvent>();
		// Key of the tempo in force; it moves to the tick of each tempo or time-signature event
		// and is not reset between tracks, so a track starts with the tempo the previous one ended
		// with.
		uint tempoBeginPos = 0;

		var dummyTempo = DefaultTempo();
		// Seeding tick 0 keeps the map from being empty and makes tempos[0] exist when the header
		// is read.
		tempos[tempoBeginPos] = dummyTempo;

		int chunkPos = 0;
		int trackPos = 0;    // chunkPos に OtoEventData.EVENT_TYPE.END_OF_SEQUENCE のイベントが埋もれているので真の track 番号
		Messages.DebugLog("Chunk_Length:" + chunks.Count);

		// Track 0, 1, 2, ... のループ
		foreach (var c in chunks)
		{
			// Ticks restart at 0 in each chunk, and delta times add up to absolute ticks.
			uint midiTimeCounter = 0;
			if (c is OtoMidi.HeaderChunk)
			{
				Messages.DebugLog("HEADER");
				var h = (OtoMidi.HeaderChunk)c;
				// The entry is read, changed and stored back so the division reaches the map.
				var tempo = tempos[0];
				tempo.ticksPerQuarterNote = h.Division;
				tempos[0] = tempo;
			}
			else if (c is OtoMidi.TrackChunk)
			{
				var t = (OtoMidi.TrackChunk)c;
				var events = new List<OtoEventData.Event>();
				var track = new EventTrack();

				// Track 0 が、正しいシーケンスを MIDI として保存して書き出されたときは
				// EventData.EventSequence の一つ目が END_OF_SEQUENCE だけが入った空のシーケンスになる
				// この空のシーケンスを EventSequence の List から除外する

				// NOTE: ここの除外判定は、以前は Nested For の ForEach ではなく全体 For の一部に組み込まれていた。

				int correctTrackPosOf = 0;
				// If the first collected track has only END_OF_SEQUENCE, as a track holding only
				// tempo and time-signature events does, it is left out of the message numbering:
				// the third track chunk is then reported as track 2.
				if (tracks.Count > 0)
				{
					if (tracks[0].Sequence.events.Length == 1)
					{
						if (tracks[0].Sequence.events[0].type == OtoEventData.EVENT_TYPE.END_OF_SEQUENCE)
						{
							correctTrackPosOf = 1;
						}
					}
				}

				int correctTrackPos = (trackPos - correctTrackPosOf) + 1;
				Messages.DebugLog("Track" + correctTrackPos + "_" + correctTrackPosOf);

				const int currentChannels = 16;
				// One pending note per line, indexed by CheckLineNum, which returns 0 to 3, so
				// only the first four slots are used.
				Note[] notes = new Note[currentChannels];
				for (int i = 0; i < currentChannels; i++)
				{
					notes[i] = Note.Invalid;
				}
				// Most recently started note on any line, cleared on every note off.
				Note notePrev = Note.Invalid;

				// Lines that received any note message, checked after the loop.
				List<int> notesCount = new List<int>();

				foreach (var e in t.Events)
				{
					var m = e.Message;
					midiTimeCounter += e.DeltaTime;
					if (m is OtoMidi.SetTempoMetaEvent)
					{
						var evMidi = (OtoMidi.SetTempoMetaEvent)m;
						// Copies the current tempo, moves it to this tick and stores it under that
						// key; a change at tick 0 replaces the seeded entry instead of adding a
						// second one.
						var evTempo = tempos[tempoBeginPos];
						evTempo.spans.from = (int)midiTimeCounter;
						evTempo.spans.to = (int)midiTimeCounter;
						evTempo.microsecPerQuarterNote = evMidi.MicrosecPerQuarterNote;

						/* 8 で割り切れない → 16の1拍を4等分できない → Note が描画される Tap が描画されない */
						uint noteTapsRest = (uint)evTempo.ticksPerQuarterNote % 8;
						// 480 leaves remainder 0 and passes; 100 leaves 4 and counts an error.
						if (noteTapsRest != 0)
						{
							_conversionError(evTempo, correctTrackPos, (int)midiTimeCounter, "division (or resolution, ticks per quarter note) is not multiple of 8");
							track.NumErrors++;
						}

						/* テンポ管理用オブジェクトを更新 */
						tempoBeginPos = midiTimeCounter;
						tempos[tempoBeginPos] = evTempo;
					}
					else if (m is OtoMidi.TimeSignatureMetaEvent)
					{
						var evMidi = (OtoMidi.TimeSignatureMetaEvent)m;
						// Same update as for tempo, carrying the numerator and readable
						// denominator.
						var evTempo = tempos[tempoBeginPos];
						evTempo.spans.from = (int)midiTimeCounter;
						evTempo.spans.to = (int)midiTimeCounter;
						evTempo.timeSignatureNumerator = evMidi.Numerator;
						evTempo.timeSignatureDenominator = evMidi.HumanReadableDenominator;

						/* テンポ管理用オブジェクトを更新 */
						tempoBeginPos = midiTimeCounter;
						tempos[tempoBeginPos] = evTempo;
					}
					else if (m is OtoMidi.NoteMessage)
					{
						var evMidi = (OtoMidi.NoteMessage)m;

						var evTempo = tempos[tempoBeginPos];

						// The line comes from the note number; the MIDI channel shows up only in
						// the debug log.
						int channelNum = OtoMidi3Converter.CheckLineNum(evMidi.NoteNum);
						var note = notes[channelNum];
						note.LineNumber = channelNum;
						note.Channel = channelNum;
						note.NoteNum = evMidi.NoteNum;
						note.Velocity = evMidi.Velocity;

						if (!notesCount.Contains(note.LineNumber))
						{
							notesCount.Add(note.LineNumber);
						}

						Messages.DebugLog($"TypeCha:{evMidi.Channel} note: cha {note.Channel}: noteNm{note.NoteNum}: velo {note.Velocity}");

						// A note on with velocity 0 counts as a note off, as in standard MIDI.
						bool isNoteOnMsgWithZeroVelocity = (evMidi is OtoMidi.NoteOnMessage) && (evMidi.Velocity == 0);
						if (evMidi is OtoMidi.NoteOffMessage || isNoteOnMsgWithZeroVelocity)
						{
							// Both tempos are read from tempos[tempoBeginPos] with no change
							// between, so they hold the same values.
							var curTempo = tempos[tempoBeginPos];
							note.NoteOff = (int)midiTimeCounter;
							track.ticksPerQuarter = curTempo.ticksPerQuarterNote;
							OtoEventData.Event ev = _noteToEvent(
								evTempo, note, curTempo.ticksPerQuarterNote, correctTrackPos);
							events.Add(ev);

							// 登録用
							// 現状、タップ、ロング、フリック のみ
							switch (ev.type)
							{
								case OtoEventData.EVENT_TYPE.TAP_NOTE:
									track.NumTapNotes++;
									break;
								case OtoEventData.EVENT_TYPE.FLICK_NOTE_U:
								case OtoEventData.EVENT_TYPE.FLICK_NOTE_D:
									track.NumFlickNotes++;
									break;
								case OtoEventData.EVENT_TYPE.SUSTAINED_NOTE:
									track.NumSustainedNotes++;

									// 720 ticks at 480 per quarter note adds ceil(1.5) + 2 = 4.
									double totalLong = (double)(note.NoteOff - note.NoteOn);
									track.NumSustainedNoteCount += (
										(int)Math.Ceiling(totalLong / track.ticksPerQuarter)
										+ 2
									);
									break;
								case OtoEventData.EVENT_TYPE.DRUMROLL_NOTE:
									track.NumDrumrollNotes++;
									break;
								case OtoEventData.EVENT_TYPE.INVALID:
									track.NumErrors++;
									break;
							}

							// Frees the line and the last-started note so the next note on starts
							// fresh.
							note = Note.Invalid;
							notePrev = Note.Invalid;
						}
						else if (evMidi is OtoMidi.NoteOnMessage)
						{
							// Another line's note in progress and this line free starts the note
							// here; a second note on where this line already has one is an error
							// and the first keeps its tick.
							if (notePrev.NoteOn != Note.INVALID && notePrev.Channel != note.Channel && note.NoteOn == Note.INVALID)
							{
								// クロスチャンネル

								note.NoteOn = (int)midiTimeCounter;
								notePrev = note;
							}
							else if (note.NoteOn != Note.INVALID)
							{
								_conversionError(evTempo, correctTrackPos, (int)midiTimeCounter, "same-channel overlapped Note On detected");
								track.NumErrors++;
							}
							else
							{
								note.NoteOn = (int)midiTimeCounter;
								notePrev = note;
							}
						}

						// Note is a struct, so the updated copy is written back into its slot.
						notes[channelNum] = note;
					}
					else if (m is OtoMidi.ProgramChangeMessage)
					{
						// XXX: 無視
					}
					else if (m is OtoMidi.EndOfTrackMetaEvent)
					{

						// Marks the end at the end-of-track tick; a track with no notes ends up
						// holding only this event.
						var ev = new OtoEventData.Event();
						ev.type = OtoEventData.EVENT_TYPE.END_OF_SEQUENCE;
						ev.spans.from = (int)midiTimeCounter;
						ev.spans.to = (int)midiTimeCounter;
						events.Add(ev);
					}
				}

				// XXX: デバッグ用

				Messages.DebugLog("MaxLine:" + notesCount.Count);
				for (int i = 0; i < notesCount.Count; i++)
				{
					bool flag = false;
					foreach (var count in notesCount)
					{
						if (i == count)
						{
							flag = true;
						}
					}
					if (!flag)
					{
						Debug.LogError("Track" + trackPos + " 空のラインがあります。");
					}
				}

				// XXX: 4 対応で仕方なく直書き
				track.Sequence.clockFrequency = FIXED_SEQUENCE_CLOCK_FREQUENCY;
				track.Sequence.clockOffset = FIXED_SEQUENCE_CLOCK_OFFSET;

				track.Sequence.events = events.ToArray();
				// BeatsPerMinute comes from the tempo in force when the track ended, at the fixed
				// clock rate.
				var tempo = tempos[tempoBeginPos];
				var tempoInfo = OtoTempo.CreateOtoTempo(
					sampleRate: FIXED_SEQUENCE_CLOCK_FREQUENCY,
					ticksPerQuarterNote: tempo.ticksPerQuarterNote,
					microsecPerQuarterNote: tempo.microsecPerQuarterNote,
					timeSignatureNumerator: tempo.timeSignatureNumerator,
					timeSignatureDenominator: tempo.timeSignatureDenominator);
				tempoInfo.SampleRate = track.Sequence.clockFrequency;
				track.BeatsPerMinute = tempoInfo.BeatsPerMinute;
				tracks.Add(track);

				trackPos++;
			}
			else
			{
				// XXX: ヘッダとノートの SMF イベント以外は未対応
				Messages.DebugLog("DummyTempo");

				// A chunk that is neither header nor track is reported with its index and
				// otherwise skipped.
				var tempo = DefaultTempo();
				_conversionError(tempo, 0, 0, "Broken SMF file. chunk index = " + chunkPos);
			}

			chunkPos++;
		}

		// Drops a leading track with no notes so the note tracks come first.
		const int index = 0;
		if (tracks.Count > 0)
		{
			if (tracks[index].Sequence.events.Length == 1)
			{
				if (tracks[index].Sequence.events[index].type == OtoEventData.EVENT_TYPE.END_OF_SEQUENCE)
				{
					tracks.RemoveAt(index);
				}
			}
		}
		// The sorted dictionary yields entries in tick order, and the same array goes to every
		// track.
		var tempoValues = tempos.Values.ToArray();
		for (int tracksIndex = 0; tracksIndex < tracks.Count; tracksIndex++)
		{
			// Written back because EventTrack is a struct.
			var trk = tracks[tracksIndex];
			trk.Sequence.tempoMap = tempoValues;
			tracks[tracksIndex] = trk;
		}

		tracks = _invalidateOnError(tracks);

		return tracks;
	}
}
