/*
 * Draws and judges a long (hold) note made of a head, a tail and a row of filler sprites between
 * them. Initialize sizes the filler count from the note's span against the timeline's online
 * duration. UpdateAppearance then creates fillers one per frame, places head, tail and fillers,
 * fades them, and sets DONE once a disappearing marker shows no filler. Expected and DryInput map
 * each input to a time span per State, and they accept holding inputs only when the half-beat
 * count has moved past _lastBeat, which UpdateAppearance stores. The judge callbacks advance State
 * and trigger banners and particles.
 */
using UnityEngine;
using System;
using Common.Serialize;
using Rallenia.OtoNoteTexture;
using System.Linq;
using System.Collections.Generic;
using OtoUtil;

/**
 * A marker that has one head and one tail
 * It uses filler to cover the gap between head and tail
 */
public class OtoLongMarker_bkup : OtoSpanningNoteMarker {
	/// <summary>
	/// Filler count for a note whose span equals the whole online duration; shorter notes get a
	/// proportional share.
	/// </summary>
	protected const int NUM_FILLERS_PER_TIMELINE = 84;

	public bool showsHeadAndTail; // Head or tail could go outside of the timeline

	// Visual elements
	protected GameObject _head;
	protected GameObject _tail;
	protected int _numFillers;
	protected GameObject _filler;
	/// <summary>
	/// Helper transform under the marker's parent, used to turn a position in that parent's local
	/// space into a world position for the tail and fillers.
	/// </summary>
	protected GameObject _localPositionConverterObj;
	protected Transform _localPositionConverter;
	
	// Instance fields
	protected List<GameObject> _fillers;
    /// <summary>
    /// Local scale of the Filler template, scaled per filler by HeadScale.
    /// </summary>
    private Vector3 _fillerSize;
	/// <summary>
	/// One flag per filler, set once that filler lies behind the head while performing; a flagged
	/// filler is hidden when its distance leaves 0..1.
	/// </summary>
	protected bool[] _isStruckFiller;
  /// <summary>
  /// Time passed to the judge callback that began disappearing; the fade-out is measured from it.
  /// </summary>
  protected int _disappearingStartTime;
  protected bool _triggerHeadParticles;
  protected bool _triggerTailParticles;
  /// <summary>
  /// Time of the previous UpdateAppearance; Initialize sets Int32.MinValue so the first update
  /// always samples the beat count.
  /// </summary>
  protected int _prevTime;
  protected int _lastBeat;
  /// <summary>
  /// Inverse of samples per beat, so a sample delta times this gives elapsed beats.
  /// </summary>
  protected float _invBeatDuration;
  /// <summary>
  /// Index of the next filler to create or reuse; each makeFillerItem call advances it by one.
  /// </summary>
  private int nowItem;
 
  public float max_alpha = 0.8f;

  protected static OtoGame _game { get { return OtoGameRunner.Instance.Game; } }
  protected static OtoBeatClock _beatClock { get { var runner = OtoGameRunner.Instance; return runner.BeatClock; } }
  protected static OtoTempo _tempo { get { return _beatClock.Tempo; } }


	// Callbacks
	// # Initializations
	// ## Awake is called before Initialize
	private void Awake() { // Initialize the visual elements. This is called after prefab instantiation and before Initialize
		base.Awake();
		// Created once here; _initializeAppearance only reparents it, so later initialisations
		// reuse the same object.
		_localPositionConverterObj = new GameObject("LocalPosition Converter");
		_localPositionConverter = _localPositionConverterObj.transform;
	}
	
	public override void Initialize(int linenumber, OtoTimeline timeline, OtoTimeSpan visibleSpan, OtoNoteEvent note) {
		base.Initialize(linenumber, timeline, visibleSpan, note);
    _prevTime = Int32.MinValue;
    _lastBeat = 0;
    _invBeatDuration = (float)_tempo.InvSamplesPerBeat;
    _disappearingStartTime = 0;

 		// _numFillers = Reasonable num of fillers according to the note.Span duration
		float lengthRatio = (float)Note.Spans.Duration * _invOnlineDuration;
		_numFillers = Mathf.FloorToInt(NUM_FILLERS_PER_TIMELINE * lengthRatio);
		// Only counts 1 to 8 get one more filler; zero stays zero, so a very short note has no
		// fillers.
		if ( _numFillers > 0 && _numFillers <= 8 ) {
			// HACK: 8 note を構成するフィラーが beat とかち合わないようにするための対策
			++_numFillers;
		}
		_isStruckFiller = new bool[_numFillers];
		for ( int i = 0; i < _numFillers; ++i ) {
			_isStruckFiller[i] = false;
		}
		
		// Initialize marker appearance
		_initializeAppearance();
	}



  /// <summary>
  /// Counts beats in half-beat units: the whole beats are doubled, plus one when the fraction is at
  /// least 0.5. Example: 3.7 beats gives 7 and 3.2 gives 6.
  /// </summary>
  protected int _beatCount {
    get {
      var halfBeatPrecision = true;
      var counted = _beatClock.CountedBeats;
      var floor = (int)Math.Floor(counted);
      var rest = (float)counted - floor;
      if ( halfBeatPrecision ) {
        floor *= 2;
        if ( rest >= 0.5f ) { ++floor; }
      }
      return floor;
    }
  }
  /// <summary>
  /// True when the half-beat count differs from the one UpdateAppearance last stored, so holding
  /// inputs count at half-beat boundaries rather than on every frame.
  /// </summary>
  protected bool _gotBeated {
    get {
      var last = this._beatCount;
      return ! ( last == this._lastBeat );
    }
  }
  /// <summary>
  /// Returns the span in which this input would be accepted in the current state, or Never. In
  /// INITIAL, a press inside the span gives an open span from the press time, and any input before
  /// the span points to its start. Any input after the span gets the whole span.
  /// </summary>
  public override OtoTimeSpan Expected(OtoInput input) {
    var t = input.Timestamp2;
    var nr = OtoTimeSpan.Never;
    switch ( this.State ) {
    case OtoMarker2.STATE.INITIAL:
      if ( this.Note.Spans.Covers( t ) ) {
        if ( input.Type == OtoInput.TYPE.PRESS ) {
          nr = new OtoTimeSpan( t, Int32.MinValue );
        }
      } else if ( t < this.Note.Spans.From ) {
        nr = new OtoTimeSpan( this.Note.Spans.From, Int32.MinValue );
      } else {
        nr = this.Note.Spans;
      }	
      break;
    case OtoMarker2.STATE.PERFORMING:
      Messages.DebugLog( "Input:" + input.Type );
      // Holding past the end returns the whole span; holding inside it returns the instant only on
      // a new half beat.
      if ( input.Type == OtoInput.TYPE.HOLDING ) {
        if ( t > this.Note.Spans.To ) {
          nr = this.Note.Spans;
        } else if ( this.Note.Spans.Covers( t ) ) {
          bool beated = this._gotBeated;
          if ( beated ) {
            nr = new OtoTimeSpan( t );
          }
        }
      } else if ( input.Type == OtoInput.TYPE.PRESS ) {
        ; // Never
      } else if ( input.Type == OtoInput.TYPE.RELEASE || input.Type == OtoInput.TYPE.NONE ) {
        nr = new OtoTimeSpan( this.Performed.From, t ); // どの時点で離したら終了になる？
      }
      break;
    case OtoMarker2.STATE.STRUCK_DISAPPEARING:
    case OtoMarker2.STATE.MISSED_DISAPPEARING:
    case OtoMarker2.STATE.IGNORED_DISAPPEARING:
    case OtoMarker2.STATE.DONE:
      break;
    default:
      break;
    }
    return nr;
  }
  /// <summary>
  /// Follows Expected, with these differences: in INITIAL any press counts whatever its time, and
  /// holding outside the span or a NONE input while performing gives Never. It also raises the
  /// game-wide performing flag.
  /// </summary>
  public override OtoTimeSpan DryInput(OtoInput input) {
    var t = input.Timestamp2;
    OtoTimeSpan nr;
    switch ( this.State ) {
    case OtoMarker2.STATE.INITIAL:
      if ( input.Type == OtoInput.TYPE.PRESS ) {
        nr = new OtoTimeSpan( t, Int32.MinValue );
      } else {
        nr = OtoTimeSpan.Never;
      }
      break;
    case OtoMarker2.STATE.PERFORMING:
      if ( input.Type == OtoInput.TYPE.HOLDING ) {
        if ( this.Note.Spans.Covers( t ) ) {
          bool beated = this._gotBeated;
          if ( beated ) {
            nr = new OtoTimeSpan( t );
          } else {
            nr = OtoTimeSpan.Never;
          }
        } else {
          nr = OtoTimeSpan.Never;
        }
      } else if ( input.Type == OtoInput.TYPE.PRESS || input.Type == OtoInput.TYPE.NONE ) {
        nr = OtoTimeSpan.Never;
      } else if ( input.Type == OtoInput.TYPE.RELEASE ) {
        nr = new OtoTimeSpan( this.Performed.From, t ); // どの時点で離したら終了になる？
      } else {
        nr = OtoTimeSpan.Never;
      }
      break;
    case OtoMarker2.STATE.STRUCK_DISAPPEARING:
    case OtoMarker2.STATE.MISSED_DISAPPEARING:
    case OtoMarker2.STATE.IGNORED_DISAPPEARING:
    case OtoMarker2.STATE.DONE:
      nr = OtoTimeSpan.Never;
      break;
    default:
      nr = OtoTimeSpan.Never;
      break;
    }

    // The flag is OR-ed, so one performing long marker keeps it true; this method never clears it.
    _game.IsPerformingLongMarker = _game.IsPerformingLongMarker || IsPerforming;
    return nr;
  }
	public override void OnHeadStruck(int time, OtoJudge.QUALITY quality) {
		// PERFORMING is the state in which Expected and DryInput accept holding and release
		// inputs.
		State = OtoMarker2.STATE.PERFORMING;
   	PopupRewardBanner(quality);
		_emitHeadParticles(quality);
  }
	public override void OnPerforming(int time, OtoJudge.QUALITY quality) {
		_emitFillerParticles();
  }
	public override void OnTailStruck(int time, OtoJudge.QUALITY quality) {
		State = OtoMarker2.STATE.STRUCK_DISAPPEARING;
    _disappearingStartTime = time;
   	PopupRewardBanner(quality);
    var isOK = quality == OtoJudge.QUALITY.GREAT || quality == OtoJudge.QUALITY.GOOD;
    // Tail particles use the finish effect only when this note starts with the game's finish note
    // and the quality is GREAT or GOOD. The game flag records the finish-note match whatever the
    // quality.
    var forFinish = this.Note.Spans.From == _game._finishNote.Spans.From;
    _game._gotFinishNotePerformed = forFinish;
		_emitTailParticles( quality, forFinish && isOK );
	}
	public override void OnMissed(int time, OtoJudge.QUALITY quality) {
		State = OtoMarker2.STATE.MISSED_DISAPPEARING;
    _disappearingStartTime = time;
   	PopupRewardBanner(quality);
	}
	public override void OnIgnored(int time, OtoJudge.QUALITY quality) {
		State = OtoMarker2.STATE.IGNORED_DISAPPEARING;
    _disappearingStartTime = time;
	}
	
	/// <summary>
	/// Finds the Head, Tail and Filler children by name; Transform.Find returns null when a child
	/// is missing, and the next line would then throw. The Filler template is kept inactive and
	/// serves only as a clone source.
	/// </summary>
	protected void _initializeAppearance() {
		showsHeadAndTail = true;
		// Assign object variables
		Transform headTransform = _transform.Find("Head");
		_head = headTransform.gameObject;
		_head.SetActive(false);
		
		Transform tailTransform = _transform.Find("Tail");
		_tail = tailTransform.gameObject;
		_tail.SetActive(false);
		
		Transform fillerTransform = _transform.Find("Filler");
		_filler = fillerTransform.gameObject;
		_filler.SetActive(false);
		_fillerSize = fillerTransform.localScale;

		_localPositionConverter.parent = _transform.parent;

		// Morph the new marker to look like the old
		if ( null == _fillers ) {
			_fillers = new List<GameObject>(_numFillers);
		}
		// A reused list may already hold more fillers than needed, so the larger count is kept.
		// Only the first filler is made here, and UpdateAppearance makes the rest one per frame.
		int numItem = Math.Max( _fillers.Count, _numFillers );
		nowItem = 0;
		nowItem = makeFillerItem( numItem, nowItem );
	}
	/// <summary>
	/// Reuses the filler at index i_num if it exists, otherwise clones the template, names it,
	/// reparents it and appends it. Either way it leaves the filler inactive and returns the next
	/// index.
	/// </summary>
	int makeFillerItem(int listSize,int i_num){
		GameObject filler;
		if ( i_num < _fillers.Count ) {
			filler = _fillers[i_num];
		} else {
			filler = _filler.CloneAs<GameObject>();
			filler.name = "Marker Filler " + i_num;
			filler.SetActive(true);
			OtoMarker2.Reparent( filler.transform, _transform );
			_fillers.Add(filler);
		}
		filler.SetActive(false);
		return i_num+1;
	}

	public float FillerDistance(int time, float factor) {
		var value = new OtoUtil.RangeF( this.HeadDistance( time ), this.TailDistance( time ) ).Lerp( factor );
		return value;
	}

	public override void UpdateAppearance(int time) {
		base.UpdateAppearance( time );
		// Samples the beat only when the frame time changes, so _lastBeat stays fixed for all
		// inputs within one frame.
		if ( time != this._prevTime ) {
			this._lastBeat = this._beatCount;
		}
		var isHeadVisible = new OtoUtil.RangeF( 0.0f, 1.0f ).Covers( this.HeadDistance( time ) );
		var isTailVisible = new OtoUtil.RangeF( 0.0f, 1.0f ).Covers( this.TailDistance( time ) );
		this._head.SetActive( this.showsHeadAndTail && isHeadVisible );
		this._tail.SetActive( this.showsHeadAndTail && isTailVisible );

		this._head.transform.localPosition = Vector3.zero;
		Vector3 tailPosition;
		// The tail position is built in the parent's local space and converted to world space
		// through the helper, keeping the tail's own world z.
		var localPos = (Vector3)this.TailPosition( time );
		localPos.z = this._tail.transform.localPosition.z;
		this._localPositionConverter.localPosition = localPos;
		tailPosition = this._localPositionConverter.position;
		tailPosition.z = this._tail.transform.position.z;
		this._tail.transform.position = tailPosition;

		var numItem = Math.Max( this._fillers.Count, this._numFillers );
		// Creates at most one filler per update; fillers not created yet are skipped by the index
		// check below.
		if ( this.nowItem < numItem ) {
			this.nowItem = this.makeFillerItem( numItem, this.nowItem );
		}
		bool allFillersLean = true;
		for ( int i = 0; i < _numFillers; ++i ) {
			if ( i < this._fillers.Count ) {

				var filler = this._fillers[i];
				filler.SetActive( true );

        var iRatio = new OtoUtil.RangeI( 0, _numFillers - 1 ).Ratio( i );
        var distance = this.FillerDistance( time, iRatio );
				localPos = (Vector3)this.Position( distance );
        var localScale = this.HeadScale( this._fillerSize, distance );

        // Once performing, a filler behind the head is flagged for the rest of this note.
        if ( this.IsPerforming && distance < 0 ) {
					this._isStruckFiller[i] = true;
				}

        var isVisible = new OtoUtil.RangeF( 0f, 1f ).Covers( distance );
        // A filler stays shown while on the timeline or while not yet struck, so unstruck fillers
        // past the head linger and fade.
        var isVisibleToDisplay = isVisible || ! this._isStruckFiller[i];
				this._localPositionConverter.localPosition = localPos;
				tailPosition = this._localPositionConverter.position;
				filler.transform.position = tailPosition;
				filler.transform.localScale = localScale;
				filler.SetActive( isVisibleToDisplay );
				if ( isVisibleToDisplay ) {
          var alpha = 1f;
          var conf = OtoStage.Instance.Conf;
          var speedRate = conf.Timeline.MarkerSpeed;
          var allTime = this.Timeline.OnlineDurationInBeats * speedRate;
          if ( distance < 0 ) {
            // Fades fillers past the head by -distance * allTime, clamped to 0..1. Example: with
            // allTime 8, a distance of -0.05 gives 0.4.
            var kaburiRatio = Mathf.Clamp01( - distance * allTime );
            alpha = new OtoUtil.RangeF( 0f, 1f ).Ratio( 1f - kaburiRatio );
          }

          var delta = time - this._disappearingStartTime;
					if ( this.IsDisappearing && delta > 0 ) {
						// The disappearing fade runs over one beat: the elapsed samples are
						// converted to beats and clamped to 1.
						var kaburiRatio = Mathf.Clamp01( delta * this._invBeatDuration );
            alpha *= new OtoUtil.RangeF( 0f, 1f ).Ratio( 1f - kaburiRatio );
					}
          // A zero alpha counts as hidden for the DONE check, even though the filler object stays
          // active.
          if ( alpha == 0.0f ) {
            isVisibleToDisplay = false;
          }

          if ( alpha > this.max_alpha ) {
            alpha = this.max_alpha;
          }
          filler.Sprite().alpha = alpha;
        }

				allFillersLean = allFillersLean && ( ! isVisibleToDisplay );
			}
		}

		// With no fillers, allFillersLean stays true, so such a marker becomes DONE on the first
		// update after it starts disappearing.
		if ( this.IsDisappearing && allFillersLean ) {
			this.State = OtoMarker2.STATE.DONE;
		}

    this._prevTime = time;
	}

	/// <summary>
	/// A negative level means no particles; otherwise they are emitted at the head's world position
	/// in the marker's colour.
	/// </summary>
	protected void _emitHeadParticles(OtoJudge.QUALITY quality) {
		var stage = OtoStage.Instance;
		var conf = stage.Conf;
		int level = OtoStage.Judge2Level(quality);
    if ( level < 0){
      return; 
    }
		var pools = stage._longHitParticlePools;
		var isOnBeat = true;
		var syncColor = isOnBeat;
		var color = syncColor ? this.Color : Color.clear;
		Transform parent = null;
		var trans = this._head.transform;
		var pos = trans.position;
		var scale = trans.localScale;
		OtoStage.EmitLeveledParticles(pools, level, parent, pos, scale, color);
	}

	protected void _emitTailParticles(OtoJudge.QUALITY quality, bool finish = false) {
		var stage = OtoStage.Instance;
		var conf = stage.Conf;
		// The finish effect uses level 0 from the finish pools with a clear colour; otherwise the
		// release pools get the marker's colour.
		int level = finish ? 0 : OtoStage.Judge2Level( quality );
    if ( level < 0){
      return; 
    }
		var pools = finish ? stage._finishParticlePools : stage._longReleaseParticlePools;
		var syncColor = ! finish;
		var color = syncColor ? this.Color : Color.clear;
		Transform parent = null;
		// Tail particles appear at this line's timeline sub-anchor, not at the tail object.
		var trans = stage.Anchors.TimelineSub[this.lineNumber];
		var pos = trans.position;
		var scale = trans.localScale;
		OtoStage.EmitLeveledParticles(pools, level, parent, pos, scale, color);
	}

	protected void _emitFillerParticles() {
		var stage = OtoStage.Instance;
		var conf = stage.Conf;
		int level = conf.EnableLv1FixedMarkerParticle ? 0 : 1;
		var pools = stage._longHoldingParticlePools;
		var isOnBeat = true;
		var syncColor = isOnBeat;
		var color = syncColor ? this.Color : Color.clear;
		Transform parent = null;
		var trans = stage.Anchors.TimelineSub[this.lineNumber];
		var pos = trans.position;
		var scale = trans.localScale;
	}
}
