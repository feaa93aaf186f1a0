// Stand-in for NGUI's widgets: they keep the values the game sets (text, colour, depth, size …) and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	/// <summary>The point of the widget its position is taken at.</summary>
	public enum Pivot { Left, Right }

	public Pivot pivot;
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>Sizes the widget to its sprite or texture; there is none to measure here.</summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int lineWidth;
	/// <summary>The text's size in its own units; nothing is measured here.</summary>
	public Vector2 relativeSize = Vector2.one;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
	public Material material { get { return atlas != null ? atlas.spriteMaterial : null; } }
	public float fillAmount = 1f;
}

public class UISlicedSprite : UISprite
{
}
