/*
 * Converts a Standard MIDI File into an event sequence for each track chunk. SmfToEventSequences
 * walks each track's events and keeps a running tick count. It builds a tick-keyed tempo map from
 * the header's division and from the tempo and time signature meta events. Each closed note
 * becomes an event through NoteToEvent, and the note's kind comes from its channel's last program
 * change. Every returned sequence shares the one tempo map array.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Assertions;

public class OtoMidiConverter
{
	public enum PROGRAM_NUM_MAPPING
		: int
	{
		TAP_NOTE = 0,
		SUSTAINED_NOTE = 1,
		DRUMROLL_NOTE = 2,
	};

	public struct Note
	{
		public int NoteOn;
		public int NoteOff;
		public int NoteNum;
		public int Velocity;
		public int ProgramNum;
	};

	/// <summary>
	/// Builds an event from a closed note, with the kind picked by the program number. A note is
	/// returned as INVALID if it lacks a start or end tick, ends before it starts, or has a program
	/// other than 0, 1 or 2. For example, NoteOn 480, NoteOff 960 and program 1 give a
	/// SUSTAINED_NOTE spanning 480 to 960.
	/// </summary>
	protected static OtoEventData.Event NoteToEvent(Note note)
	{
		bool hasNoteOn = note.NoteOn >= 0;
		bool hasNoteOff = note.NoteOff >= 0;
		bool isValidOffTiming = note.NoteOff >= note.NoteOn;
		bool isValidCode = false;

		var ev = new OtoEventData.Event();
		ev.type = OtoEventData.EVENT_TYPE.INVALID;

		switch ((PROGRAM_NUM_MAPPING)note.ProgramNum)
		{
			case PROGRAM_NUM_MAPPING.TAP_NOTE:
				ev.type = OtoEventData.EVENT_TYPE.TAP_NOTE;
				ev.spans.from = note.NoteOn;
				ev.spans.to = note.NoteOn;    // length は存在しない
				isValidCode = true;
				break;
			case PROGRAM_NUM_MAPPING.SUSTAINED_NOTE:
				ev.type = OtoEventData.EVENT_TYPE.SUSTAINED_NOTE;
				ev.spans.from = note.NoteOn;
				ev.spans.to = note.NoteOff;
				isValidCode = true;
				break;
			case PROGRAM_NUM_MAPPING.DRUMROLL_NOTE:
				ev.type = OtoEventData.EVENT_TYPE.DRUMROLL_NOTE;
				ev.spans.from = note.NoteOn;
				ev.spans.to = note.NoteOff;
				isValidCode = true;
				break;
		}

		// The end tick is checked for taps as well, although their span uses only the start tick.
		if (!hasNoteOn || !hasNoteOff || !isValidOffTiming || !isValidCode)
		{
			ev.type = OtoEventData.EVENT_TYPE.INVALID;
			return ev;
		}

		return ev;
	}

	public static List<OtoEventData.EventSequence> SmfToEventSequences(byte[] smfData)
	{
		var chunks = OtoMidiReader.SmfReader.Read(smfData);
		OtoEventData.Validators.Register();

		var sequences = new List<OtoEventData.EventSequence>();

		// XXX: キーが uint である必要はない
		// XXX: 実はこれって tick → tempo なハッシュテーブル？
		var tempos = new SortedDictionary<uint, OtoEventData.SetTempoEvent>();
		// Tick of the tempo map entry written most recently. Each tempo or time signature event
		// copies that entry, so any field the event does not set carries over.
		uint __tempoBeginPos = 0;

		{
			var ev = new OtoEventData.SetTempoEvent();
			ev.type = OtoEventData.EVENT_TYPE.SET_TEMPO;
			ev.spans.from = 0;
			ev.spans.to = 0;
			// The entry at tick 0 exists from here on, so the header chunk and the first meta
			// event can read it.
			tempos[__tempoBeginPos] = ev;
		}

		// note 状態のデフォルト値
		Note noteDefault;
		// A tick of -1 marks a note with no start or end yet, and NoteToEvent rejects such a note.
		noteDefault.NoteOn = -1;
		noteDefault.NoteOff = -1;
		noteDefault.NoteNum = -1;
		noteDefault.Velocity = -1;
		noteDefault.ProgramNum = 0;

		int chunkPos = 0;
		foreach (var c in chunks)
		{
			// Ticks restart from 0 in each chunk, because delta times count from the track's
			// start.
			uint midiTimeCounter = 0;
			if (c is OtoMidi.HeaderChunk)
			{
				var h = (OtoMidi.HeaderChunk)c;
				// The header's division becomes the ticks per quarter note of the tick 0 entry,
				// and entries written after it copy that value.
				var tempo = tempos[0];
				tempo.ticksPerQuarterNote = h.Division;
				tempos[0] = tempo;
			}
			else if (c is OtoMidi.TrackChunk)
			{
				var t = (OtoMidi.TrackChunk)c;
				var events = new List<OtoEventData.Event>();

				// Note and program state is kept for each of the 16 MIDI channels and is reset for
				// every track.
				const int currentChannels = 16;
				Note[] notes = new Note[currentChannels];
				int[] programs = new int[currentChannels];
				for (int i = 0; i < currentChannels; i++)
				{
					notes[i] = noteDefault;
					programs[i] = 0;
				}
				
				foreach (var e in t.Events)
				{
					var m = e.Message;
					midiTimeCounter += e.DeltaTime;

					if (m is OtoMidi.SetTempoMetaEvent)
					{
						var evMidi = (OtoMidi.SetTempoMetaEvent)m;
						// A tempo event and a time signature event at the same tick write the same
						// key, so both end up in one entry. For example, two such events at tick 0
						// merge into the tick 0 entry.
						var evTempo = tempos[__tempoBeginPos];
						evTempo.spans.from = (int)midiTimeCounter;
						evTempo.spans.to = (int)midiTimeCounter;
						evTempo.microsecPerQuarterNote = evMidi.MicrosecPerQuarterNote;

						/* テンポ管理用オブジェクトを更新 */
						__tempoBeginPos = midiTimeCounter;
						tempos[__tempoBeginPos] = evTempo;
					}
					else if (m is OtoMidi.TimeSignatureMetaEvent)
					{
						var evMidi = (OtoMidi.TimeSignatureMetaEvent)m;
						var evTempo = tempos[__tempoBeginPos];
						evTempo.spans.from = (int)midiTimeCounter;
						evTempo.spans.to = (int)midiTimeCounter;
						evTempo.timeSignatureNumerator = evMidi.Numerator;
						evTempo.timeSignatureDenominator = evMidi.HumanReadableDenominator;

						/* テンポ管理用オブジェクトを更新 */
						__tempoBeginPos = midiTimeCounter;
						tempos[__tempoBeginPos] = evTempo;
					}
					else if (m is OtoMidi.NoteMessage)
					{
						var evMidi = (OtoMidi.NoteMessage)m;
						int channelNum = evMidi.Channel;
						var note = notes[channelNum];

						// A note on with velocity 0 counts as a note off, as MIDI allows.
						bool isNoteOnMsgWithZeroVelocity = (evMidi is OtoMidi.NoteOnMessage) && (evMidi.Velocity == 0);
						if (evMidi is OtoMidi.NoteOffMessage || isNoteOnMsgWithZeroVelocity)
						{
							note.NoteOff = (int)midiTimeCounter;
							OtoEventData.Event ev = NoteToEvent(note);
							// Every closed note is added, INVALID ones included, such as an off
							// with no on before it.
							events.Add(ev);
							note = noteDefault;
						}
						else if (evMidi is OtoMidi.NoteOnMessage)
						{
							note.NoteOn = (int)midiTimeCounter;
							// The note's kind is fixed at its note on, so a program change while
							// it sounds does not alter it.
							note.ProgramNum = programs[channelNum];
						}

						notes[channelNum] = note;
					}
					else if (m is OtoMidi.ProgramChangeMessage)
					{
						var evMidi = (OtoMidi.ProgramChangeMessage)m;
						int channelNum = evMidi.Channel;

						programs[channelNum] = evMidi.ProgramNum;
					}
					else if (m is OtoMidi.EndOfTrackMetaEvent)
					{

						// Marks the track's end tick with a zero-length END_OF_SEQUENCE event.
						var ev = new OtoEventData.Event();
						ev.type = OtoEventData.EVENT_TYPE.END_OF_SEQUENCE;
						ev.spans.from = (int)midiTimeCounter;
						ev.spans.to = (int)midiTimeCounter;
						events.Add(ev);
					}
				}

				var sequence = new OtoEventData.EventSequence();
				sequence.events = events.ToArray();
				sequences.Add(sequence);
			}

			chunkPos++;
		}

		// SortedDictionary yields its entries in ascending key order, so the tempo map is sorted
		// by start tick.
		var tempoValues = tempos.Select(pair => pair.Value).ToArray();
		// Drops a first track that holds only its end marker, such as a track that carried nothing
		// but tempo and meta events.
		if (sequences.Count > 0 && sequences[0].events.Length == 1)
		{
			if (sequences[0].events[0].type == OtoEventData.EVENT_TYPE.END_OF_SEQUENCE)
			{
				sequences.RemoveAt(0);
			}
		}
		// Every sequence gets the same tempo map array, and each changed element is written back
		// into the list.
		for (int sePos = 0; sePos < sequences.Count; sePos++)
		{
			var seq = sequences[sePos];
			seq.tempoMap = tempoValues;
			sequences[sePos] = seq;
		}

		return sequences;
	}

}
