// Stand-in for the Unity engine's animation parts: animations and particle systems keep whether
// they play, animators take the values and triggers asked for; nothing moves or is drawn.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { return Play(); }
		public void Rewind() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
