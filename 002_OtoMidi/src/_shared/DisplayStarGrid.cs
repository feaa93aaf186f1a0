using UnityEngine;

/// <summary>
/// The stars of a music's difficulty: SetActive shows as many stars as the difficulty.
/// </summary>
public class DisplayStarGrid : MonoBehaviour
{
	public GameObject[] stars;

	public void SetActive(int in_difficulty)
	{
		for (int i = 0; i < stars.Length; i++) stars[i].SetActive(i < in_difficulty);
	}
}
