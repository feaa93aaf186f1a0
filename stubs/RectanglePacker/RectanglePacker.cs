// Stand-in for the rectangle-packing library's packer: a skyline packer that puts each rectangle
// at the lowest place it fits in the packing area (the leftmost of equals), never over another.
using System.Collections.Generic;

namespace ImagePack
{
	public class RectanglePacker
	{
		// the skyline, left to right: over [x, x + width) everything below y is taken
		class Segment
		{
			public int x, y, width;
			public Segment(int x, int y, int width) { this.x = x; this.y = y; this.width = width; }
		}

		readonly int packingWidth;
		readonly int packingHeight;
		List<Segment> skyline = new List<Segment>();

		public RectanglePacker(int packingWidth, int packingHeight)
		{
			this.packingWidth = packingWidth;
			this.packingHeight = packingHeight;
			if (packingWidth > 0)
				skyline.Add(new Segment(0, 0, packingWidth));
		}

		/// <summary>Finds a place for a rectangle of this size and takes it; false (placement null) when it fits nowhere.</summary>
		public bool TryPack(int width, int height, out Point placement)
		{
			placement = null;
			if (width < 0 || height < 0)
				return false;

			int bestX = 0, bestY = int.MaxValue;
			for (int first = 0; first < skyline.Count; first++)
			{
				int x = skyline[first].x;
				if (x + width > packingWidth)
					break;
				// the rectangle rests on the highest segment under it
				int top = skyline[first].y;
				for (int i = first + 1, covered = skyline[first].width; i < skyline.Count && covered < width; i++)
				{
					top = System.Math.Max(top, skyline[i].y);
					covered += skyline[i].width;
				}
				if (top + height <= packingHeight && top < bestY)
				{
					bestX = x;
					bestY = top;
				}
			}
			if (bestY == int.MaxValue)
				return false;

			if (width > 0 && height > 0)
				Raise(bestX, bestY + height, width);
			placement = new Point(bestX, bestY);
			return true;
		}

		// sets the skyline over [x, x + width) to y, cutting the segments it covers
		void Raise(int x, int y, int width)
		{
			var next = new List<Segment>();
			int right = x + width;
			bool added = false;
			foreach (Segment s in skyline)
			{
				if (s.x < x)
					next.Add(new Segment(s.x, s.y, System.Math.Min(s.x + s.width, x) - s.x));
				if (!added && s.x < right && s.x + s.width > x)
				{
					next.Add(new Segment(x, y, width));
					added = true;
				}
				if (s.x + s.width > right)
				{
					int from = System.Math.Max(s.x, right);
					next.Add(new Segment(from, s.y, s.x + s.width - from));
				}
			}
			// join neighbours of one height
			skyline = new List<Segment>();
			foreach (Segment s in next)
			{
				Segment last = skyline.Count > 0 ? skyline[skyline.Count - 1] : null;
				if (last != null && last.y == s.y)
					last.width += s.width;
				else
					skyline.Add(s);
			}
		}
	}
}
