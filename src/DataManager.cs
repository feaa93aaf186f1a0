using UnityEngine;

/// <summary>
/// The game data that screens share: tour areas and studios.
/// </summary>
public class DataManager : MonoBehaviour
{
	public TourData tourDat;
	public StudioData studioDat;

	void Awake()
	{
		tourDat = gameObject.AddComponent<TourData>();
		studioDat = gameObject.AddComponent<StudioData>();
	}
}
