using System;

/*
 数学座標で例えると
 右上をX軸
 左上はY軸 
 上は自然に Z軸 になる
*/
[Serializable]
public struct RoomSize {
    public int width;
    public int height;
    public int depth;
} // RoomSize
