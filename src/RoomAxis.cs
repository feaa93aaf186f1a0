using System;

/**
*  ボードの3次元（実際は2）座標情報(マスごとに異なる)
*/
[Serializable]
public struct RoomAxis
{
	public int x;	// 横の情報
	public int y;	// 縦の情報
	public int z;	// 上の情報    
}; // RoomAxis
