using UnityEngine;
using System.Collections.Generic;

public static class OptimizePolygonCollider2D
{
	#region static変数
	private static float angleThreshold = 35f;

	static int    origVertCount    = 0;		// Vertex count before optimization 
	static int    cleanVertCount   = 0;		// Vertex count after optimization 
	static int 	  removedVertPercent = 0;	// Percentage of removed vertices 
	#endregion

	//
	//	Public methods
	public static void Reduce(PolygonCollider2D in_target)
	{	
		OptimizeColliders(in_target); 
		KeepLargestPath(in_target);
	}
	
	private static void OptimizeColliders(PolygonCollider2D in_target)
	{
		PolygonCollider2D collider2D = in_target;
		List<Vector2> newPath = new List<Vector2>();
		origVertCount    = 0;
		cleanVertCount   = 0;
		removedVertPercent = 0;

		for (int pathixd = 0; pathixd < collider2D.pathCount; pathixd++)
		{
			newPath.Clear();
			
			Vector2[] points = collider2D.GetPath(pathixd);
			if (points.Length < 4)
				continue;
			
			origVertCount += points.Length;
			
			newPath.Clear();

			// Loop through the path vertices and calculate the angle at each vertex.
			var pointsCount = points.Length;
			var angle_from0to1 = 0.0f;
			var angle = 0.0f;
			var from0to1 = (points[0] - points[1]).normalized;

			angle_from0to1 = Vector2.Angle((points[0] - points[1]), from0to1);

			for (int i = 0; i < pointsCount; i++)
			{
				int prevIndex = ((i-1)%pointsCount + pointsCount)%pointsCount;
				int nextIndex = ((i+1)%pointsCount + pointsCount)%pointsCount;

				angle_from0to1 = Vector2.Angle((points[prevIndex] - points[i]), from0to1);
				angle = Vector2.Angle((points[i] - points[nextIndex]), from0to1);

				// If the angle goes beyond the threshold, save the point and 
				// move on to the next point.
				if (angle_from0to1 > angleThreshold || angle > angleThreshold)
				{
					from0to1 = (points[i] - points[nextIndex]).normalized;
					newPath.Add(points[i]);
				}
			}

			// Swap the unoptimized list for the optimized one.
			collider2D.SetPath(pathixd, newPath.ToArray());
			// Keep track of how many vertices we optimized away.
			cleanVertCount += newPath.Count;
		}
	}

	private static void KeepLargestPath(PolygonCollider2D in_target)
	{
		PolygonCollider2D collider2D = in_target;
		#region パスの削除
		// Store information about the unoptimized collider's vertex count.
		origVertCount = 0;
		cleanVertCount = 0;
		removedVertPercent = 0;

		// If our collider has more than one path (and therefore, is concave), 
		// keep only the one that defines the largest area of the sprite.
		if (collider2D.pathCount > 1) {
			int index = -1;
			float diameter = -1;

			// Loop through the paths and calculate the diameter that each define.
			for (int i = 0; i < collider2D.pathCount; i++) {
				// Store information about the unoptimized collider's vertex count.
				origVertCount += collider2D.GetPath (i).Length;

				float minx = Mathf.Infinity; float miny = Mathf.Infinity;
				float maxx = Mathf.NegativeInfinity; float maxy = Mathf.NegativeInfinity;

				for (int k = 0; k < collider2D.GetPath (i).Length; k++) {
					minx = Mathf.Min (minx, collider2D.GetPath (i) [k].x);
					maxx = Mathf.Max (maxx, collider2D.GetPath (i) [k].x);
					miny = Mathf.Min (miny, collider2D.GetPath (i) [k].y);
					maxy = Mathf.Max (maxy, collider2D.GetPath (i) [k].y);
				}

				float d = (maxx - minx) * (maxy - miny);
				if (d > diameter) {
					diameter = d;
					index = i;
				}
			}
			// Set just the optimized path to be in the collider. 
			collider2D.SetPath (0, collider2D.GetPath (index));

			// Remove the old paths from the collider to insure that no holes remain.
			collider2D.pathCount = 1;

			// Update the collider and store its information.
			cleanVertCount += collider2D.GetTotalPointCount ();

		}
		#endregion
	}
}
