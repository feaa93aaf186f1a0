using UnityEngine;

/// <summary>
/// A part of the tour map: the areas it shows (by name; "ALL MAP" shows it for every area), the
/// area's place on it, and how the map is zoomed and placed for it.
/// </summary>
public class MapData : MonoBehaviour
{
	public string[] area_name = new string[0];
	public Transform area_trans;
	public float myScale = 1f;
	public float addPosY;
	public Vector3 areaLabelPos;
	public Vector3 areaLabelScale = Vector3.one;
}
