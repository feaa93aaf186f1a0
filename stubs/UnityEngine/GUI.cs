// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, called from OnGUI): it draws
// nothing and takes no input, so a button is never pressed and a toggle or a selection grid keeps
// the value it is given.
namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public RectOffset border { get; set; } = new RectOffset(0, 0, 0, 0);
		public Vector2 contentOffset { get; set; }
	}

	public class GUISkin
	{
		public GUIStyle label { get; } = new GUIStyle();
		public GUIStyle button { get; } = new GUIStyle();
		public GUIStyle toggle { get; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static void Label(string text) { }
		public static bool Button(string text) { return false; }
		public static bool Toggle(bool value, string text) { return value; }
		public static int SelectionGrid(int selected, string[] texts, int xCount) { return selected; }
	}
}
