using UnityEngine;

/// <summary>
/// An object slider whose pages stand side by side, each as wide as it is.
/// </summary>
public class ObjectSliderHorizontal : ObjectSliderBase
{
	public override void Reposition()
	{
		float x = 0f;
		foreach (ObjectEntity entity in sliderObjects)
		{
			entity.transform.localPosition = new Vector3(x, 0f, 0f);
			x += entity.size.x;
		}
	}

	protected override Vector3 GetPagePosition(int in_index)
	{
		return in_index < sliderObjects.Count ? new Vector3(-sliderObjects[in_index].transform.localPosition.x, 0f, 0f) : Vector3.zero;
	}
}
