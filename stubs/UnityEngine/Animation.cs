// Stand-in for the Unity engine's animation players: they take the clip or trigger asked for and
// play nothing.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play(string animation) { return false; }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}
}
