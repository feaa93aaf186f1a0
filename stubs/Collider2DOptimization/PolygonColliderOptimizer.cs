// Stand-in for the "Collider2D Optimization" plug-in's optimizer: UpdateColliderPoint thins each
// path of the object's PolygonCollider2D with the Ramer-Douglas-Peucker method, dropping the points
// nearer than tolerance to the line that joins their neighbours kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Collider2DOptimization
{
	public class PolygonColliderOptimizer : MonoBehaviour
	{
		public double tolerance;

		public void UpdateColliderPoint()
		{
			PolygonCollider2D collider = GetComponent<PolygonCollider2D>();
			for (int i = 0; i < collider.pathCount; i++)
			{
				Vector2[] path = collider.GetPath(i);
				if (path.Length < 3) continue;
				List<Vector2> kept = new List<Vector2> { path[0] };
				Reduce(path, 0, path.Length - 1, kept);
				kept.Add(path[path.Length - 1]);
				collider.SetPath(i, kept.ToArray());
			}
		}

		void Reduce(Vector2[] path, int first, int last, List<Vector2> kept)
		{
			double farthest = 0;
			int index = -1;
			for (int i = first + 1; i < last; i++)
			{
				double distance = Distance(path[i], path[first], path[last]);
				if (distance > farthest)
				{
					farthest = distance;
					index = i;
				}
			}
			if (index < 0 || farthest <= tolerance) return;
			Reduce(path, first, index, kept);
			kept.Add(path[index]);
			Reduce(path, index, last, kept);
		}

		static double Distance(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			double length = ab.magnitude;
			if (length == 0) return (p - a).magnitude;
			return Math.Abs(ab.x * (p.y - a.y) - ab.y * (p.x - a.x)) / length;
		}
	}
}
