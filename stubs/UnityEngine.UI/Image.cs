// Stand-in for Unity's uGUI Image: a component that brings a RectTransform with it.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Image : Behaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
