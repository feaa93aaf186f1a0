// Stand-in for the Unity engine's animation parts: animations and particle systems keep whether
// they play, animators take the values and triggers asked for; nothing moves or is drawn.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void Play(string stateName) { }
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { return Play(); }
		public void Rewind() { }
		public void Stop() { isPlaying = false; }
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }
		readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
		public void Sample() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// the old particle emitter: keeps whether it emits and the sizes and life set
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float maxEnergy { get; set; }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; }
		public float weight { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	/// <summary>A curve through its keys (tweens keep it; nothing is evaluated here).</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}
}
