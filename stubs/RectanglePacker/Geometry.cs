// Stand-in for the rectangle-packing library's value types (a place, a size, a placed rectangle).
// Classes, not structs: the image packer writes their members through properties.
namespace ImagePack
{
	public class Point
	{
		public Point(int x, int y) { X = x; Y = y; }
		public int X { get; set; }
		public int Y { get; set; }
	}

	public class Size
	{
		public Size(int width, int height) { Width = width; Height = height; }
		public int Width { get; set; }
		public int Height { get; set; }
	}

	public class Rectangle
	{
		public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
		public int X { get; }
		public int Y { get; }
		public int Width { get; set; }
		public int Height { get; set; }
		public int Right { get { return X + Width; } }
		public int Bottom { get { return Y + Height; } }
	}
}
