using UnityEngine;

/// <summary>
/// A straight line of a sprite: from position, length long downwards (VERTICAL) or to the right
/// (HORIZONTAL), thick wide, with its alpha and depth; drawn on the next frame after isUpdate is set.
/// </summary>
public class DrawLine : MonoBehaviour
{
	public enum Direction
	{
		VERTICAL,
		HORIZONTAL,
	}

	public UISprite spriteLine;
	public Direction direction = Direction.VERTICAL;
	public Vector2 position;
	public int length;
	public int thick = 1;
	public float alpha = 1f;
	public int depth;
	public bool isUpdate;

	void Update()
	{
		if (!isUpdate) return;
		isUpdate = false;
		if (direction == Direction.VERTICAL)
		{
			spriteLine.transform.localPosition = new Vector3(position.x, position.y - length / 2f, 0f);
			spriteLine.transform.localScale = new Vector3(thick, length, 1f);
		}
		else
		{
			spriteLine.transform.localPosition = new Vector3(position.x + length / 2f, position.y, 0f);
			spriteLine.transform.localScale = new Vector3(length, thick, 1f);
		}
		spriteLine.alpha = alpha;
		spriteLine.depth = depth;
	}
}
