// Stand-in for NGUI's atlas: the material and the list of sprites it holds; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public enum Coordinates { Pixels, TexCoords }

	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Coordinates coordinates = Coordinates.Pixels;
	public float pixelSize = 1f;
}

public class UISpriteData
{
}
