using UnityEngine;

/// <summary>
/// Shows a difficulty as a row of stars.
/// </summary>
public class DisplayStarGrid : MonoBehaviour
{
	public UISprite[] stars;

	public void SetActive(int in_difficultyID)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].gameObject.SetActive(i < in_difficultyID);
		}
	}
}
