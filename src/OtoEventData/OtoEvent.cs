/*
 * Serializable data model for a timed note sequence: an EventSequence holds clock settings, a
 * tempo map of SetTempoEvent entries and an array of typed events, each with a from-to span.
 */
using System;

namespace OtoEventData
{
	public enum EVENT_TYPE
	{
		/// <summary>
		/// Zero is the default for any unset enum field, so events that are never filled in read as
		/// INVALID.
		/// </summary>
		INVALID = 0,

		SET_TEMPO = 1,

		TAP_NOTE = 2,
		SUSTAINED_NOTE = 3,
		DRUMROLL_NOTE = 4,
		FLICK_NOTE_L = 5,
		FLICK_NOTE_R = 6,
		FLICK_NOTE_U = 7,
		FLICK_NOTE_D = 8,

		END_OF_SEQUENCE = 20,
		FADE_OUT_SCREEN = 21,
	};


	[Serializable]
	public struct TimeSpan
	{
		public int from;
		public int to;
	};


	[Serializable]
	public struct Event
	{
		public EVENT_TYPE type;
		public int lineNum;
		public TimeSpan spans;
	}


	[Serializable]
	public struct SetTempoEvent
	{
		public EVENT_TYPE type;
		public TimeSpan spans;
		public int ticksPerQuarterNote;
		public int microsecPerQuarterNote;
		public int timeSignatureNumerator;
		public int timeSignatureDenominator;
	};


	[Serializable]
	public struct EventSequence
	{
		public int clockFrequency;
		public int clockOffset;
		public SetTempoEvent[] tempoMap;
		public Event[] events;
	}
}
