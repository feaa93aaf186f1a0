/*
 * Serializable settings for a rhombus grid: the image size and an aspect factor are editable in
 * the inspector, while height and hypotenuse are hidden.
 */
using System;
using UnityEngine;

[Serializable]
public struct RoomGrid
{
    public Vector2 imageSize;                       // 画像の大きさ.
    [Range(0.5f, 1.0f)]
    public float heightAmount;                      // アスペクト比 
    [HideInInspector]
    public float height;                            // 菱形グリッドの高さ.
    [HideInInspector]
    public float hypotenuse;                        // 菱形グリッドの斜辺の長さ(高さではない)
} // RoomGrid
