/*
 * Drives legacy Unity Animation clips from song time measured in samples. Each entry names a clip
 * and holds a time span, and each Start and Update passes the current time to _kickAt. _kickAt
 * enables a clip's AnimationState when the time first enters its span, and disables it when the
 * time leaves the span or stops advancing. Awake must run first: it binds entries to the Animation
 * component's states by name and resets every span to Never. PlayFrom, PlayDuring and Stop edit
 * spans, which the next update applies, and beat-synced entries take their start point and speed
 * from the tempo.
 */
using UnityEngine;
using System;

[Serializable]
public class OtoAnimationEntry
{
	public string AnimationName = string.Empty;
	public float TimeAdvancePerBeat = 1f;
    
	/// <summary>
	/// Span in samples during which the clip should play; stays Never until PlayDuring, PlayFrom or
	/// Stop sets it.
	/// </summary>
	protected internal OtoTimeSpan Duration;
	/// <summary>
	/// Bound in Awake. When two entries share a name, only the first gets the state; the others
	/// keep null and _kickAt skips them.
	/// </summary>
	protected internal AnimationState State;
	public bool SyncWithBeat;
	public AnimationBlendMode BlendMode;
	public float Weight = 1f;
	public int Layer;
}

public class OtoAnimationKicker : OtoBeatSyncBehaviour
{
	public OtoAnimationEntry[] Entries;
	/// <summary>
	/// Time passed to the previous _kickAt. Awake sets Int32.MinValue so that the first update
	/// always counts as moved.
	/// </summary>
	protected int _prevTime;
	/// <summary>
	/// NonSerialized keeps these out of Unity serialization, so they start false unless code sets
	/// them.
	/// </summary>
	[NonSerialized]
	public bool ActivateAutomatically;
	[NonSerialized]
	public bool DeactivateAutomatically;
	protected Animation _animation;
    public bool setSample;

    /// <summary>
    /// Called only for a negative start position. Once, Default and ClampForever mirror the
    /// position about the clip length and clamp it at zero; Loop applies the C# remainder first;
    /// PingPong folds it over twice the length.
    /// </summary>
    protected static float _locateBackwardPlayPosition(float forwardPosition, float clipLength, WrapMode wrapMode)
    {
        float position = forwardPosition;
        float length = clipLength;

        switch (wrapMode) {
            case WrapMode.Default:
            case WrapMode.ClampForever:
            case WrapMode.Once:
                position = length - position;
                if (position < 0F) {
                    position = 0F;
                }
                break;
            case WrapMode.Loop:
                position %= length;
                position = length - position;
                break;
            case WrapMode.PingPong:
                position %= 2 * length;
                position = (position > length) ? position - length : length - position;
                break;
        }

        return position;
    }

	/// <summary>
	/// An out-of-range index yields a fresh throwaway entry with a null State, so writes to it have
	/// no lasting effect.
	/// </summary>
	protected OtoAnimationEntry _entry(int index)
	{
		if (index >= 0 && index < Entries.Length) {
			return Entries[index];
		}
		return new OtoAnimationEntry();
	}

	protected OtoAnimationEntry _entry(AnimationState state)
	{
		foreach (var entry in Entries) {
			if (object.ReferenceEquals(entry.State, state)) {
				return entry;
			}
		}
        return null;
	}
    
	protected OtoAnimationEntry _entry(string animationName)
	{
		foreach (var entry in Entries) {
			if (entry.AnimationName == animationName) {
				return entry;
			}
		}
		return null;
	}

	public int EntryIndex(string animationName)
	{
		for (int i = 0; i < Entries.Length; ++i) {
			var entry = Entries[i];
			if (entry.AnimationName == animationName) {
				return i;
			}
		}
		return -1;
	}

	public void Awake()
	{
		_prevTime = Int32.MinValue;
		_animation = GetComponent<Animation>();
		for (int i = 0; i < Entries.Length; ++i) {
			Entries[i].State = null;
			Entries[i].Duration = OtoTimeSpan.Never;
		}
		// Enumerating the Animation yields its AnimationStates; any state whose name matches no
		// entry is ignored.
		foreach (AnimationState animationState in _animation) {
			var entry = _entry(animationState.name);
			if (entry != null) {
				entry.State = animationState;
			}
		}
	}

	public void Start()
	{
		UpdateState(_now);
	}

	public void Update()
	{
		UpdateState(_now);
	}

	public void UpdateState(int time)
	{
		_kickAt(time);
	}

	/// <summary>
	/// Span length in samples, which needs a bound State. When synced, a 2 s clip with
	/// TimeAdvancePerBeat 1 at 0.5 s per beat gives 2 × 1 × 0.5 = 1 s, which matches playback at
	/// speed 2. Loop, PingPong and ClampForever never end.
	/// </summary>
	public int Length(OtoAnimationEntry entry)
	{
		var state = entry.State;
        int length;
        switch (state.wrapMode) {
            case WrapMode.Default:
            case WrapMode.Once:
                float lengthF = state.length;
		        float songTimeAdvancePerBeat = entry.TimeAdvancePerBeat * (float)_tempo.SecondsPerBeat;
                if (entry.SyncWithBeat) {
                    lengthF *= songTimeAdvancePerBeat;
                }
                length = _inSamples(lengthF);
                break;
            case WrapMode.Loop:
            case WrapMode.PingPong:
            case WrapMode.ClampForever:
                length = int.MaxValue;
                break;
            default:
                length = 0;
                break;
        }
		return length;
	}

	protected void _kickAt(int time)
	{
		foreach (var entry in Entries) {
			var state = entry.State;
			if (state == null) { continue; }
			var duration = entry.Duration;
			if (duration.HasDuration) {
				var covers = duration.Covers(time);
				var hasMoved = time != _prevTime;
				// Only starts while the state is off, so a clip already playing is not restarted
				// every frame.
				if (hasMoved && covers && !state.enabled) {
					var durationFrom = duration.From;
					var deltaInSamples = time - durationFrom;
					float time_, speed;
					if (!entry.SyncWithBeat) {
						time_ = _inSeconds(deltaInSamples);
						speed = 1f;
					} else {
						// Beats elapsed times TimeAdvancePerBeat, keeping only the fraction: 3
						// beats at 0.5 gives 1.5, then 0.5.
						time_ = deltaInSamples * entry.TimeAdvancePerBeat * (float)_invSamplesPerBeat;
						time_ -= Mathf.FloorToInt(time_);
						speed = (float)_tempo.InvSecondsPerBeat;
					}
                    // Only the unsynced branch can be negative, when time is before the span's
                    // From.
                    if (time_ < 0F) {
                        float clipLength = state.length;
                        time_ = _locateBackwardPlayPosition(time_, clipLength, state.wrapMode);
                    }
					if (ActivateAutomatically && !gameObject.activeSelf) {
						gameObject.SetActive(true);
					}
					state.time = time_;
					state.speed = speed;
					state.blendMode = entry.BlendMode;
					state.layer = entry.Layer;
					state.weight = entry.Weight;
					state.enabled = true;
                    if (setSample) {
                        _animation.Sample();
                    }
				} else if (!hasMoved || !covers) {
					if (state.enabled) {
						// Past the end, the clip is snapped to its last frame before it is
						// disabled; before the start, it is only disabled.
						if (time > duration.To) {
							state.time = state.length;
                            if (setSample) {
                                _animation.Sample();
                            }
						}
						state.enabled = false;
						if (DeactivateAutomatically && gameObject.activeSelf) {
							gameObject.SetActive(false);
						}
					}
				}
			}
		}
		_prevTime = time;
	}

	public bool IsPlaying(int index, int time)
	{
		var entry = _entry(index);
		var span = entry.Duration;
		return span.Covers(time);
	}

	public bool IsFinished(int index, int time)
	{
		var entry = _entry(index);
		var span = entry.Duration;
		return span.HasDuration && span.To < time;
	}

	/// <summary>
	/// Returns true when Entries is empty.
	/// </summary>
	public bool IsFinishedAll(int time)
	{
		for (int i = 0; i < Entries.Length; ++i) {
			if (!IsFinished(i, time)) {
				return false;
			}
		}
		return true;
	}

	public void PlayDuring(int index, OtoTimeSpan duration)
	{
		var entry = _entry(index);
		entry.Duration = duration;
	}

	public void PlayFrom(int index, int from)
	{
		if (index >= 0) {
			var entry = _entry(index);
			// Uses long because Length can be int.MaxValue; after one frame of samples is added,
			// the clamp keeps To within int range.
			long to = from + (long)Length(entry);
            to += OtoBeatSyncBehaviour._samplesPerFrame;
			to = Math.Min(to, Int32.MaxValue);
			var duration = new OtoTimeSpan(from, (int)to);
			PlayDuring(index, duration);
		}
	}

	/// <summary>
	/// Clears the span and disables the state at once, without waiting for the next update.
	/// </summary>
	public void Stop(int index)
	{
		var entry = _entry(index);
		entry.Duration = OtoTimeSpan.Never;
		if (entry.State != null) {
			entry.State.enabled = false;
		}
	}

	public void StopAll()
	{
		for (int i = 0; i < Entries.Length; ++i) {
			Stop(i);
		}
	}
}
