using System;
using UnityEngine;
using Xunit;

public class PolygonTests
{
	static Vector2 V(float x, float y) { return new Vector2(x, y); }

	// a square of side 2 with a point in the middle of each side
	static Vector2[] Square(float left, float bottom)
	{
		return new[] { V(left, bottom), V(left + 1, bottom), V(left + 2, bottom), V(left + 2, bottom + 1),
			V(left + 2, bottom + 2), V(left + 1, bottom + 2), V(left, bottom + 2), V(left, bottom + 1) };
	}

	[Fact]
	public void ReduceKeepsOnlyTheCorners()
	{
		var collider = new PolygonCollider2D();
		collider.SetPath(0, Square(0, 0));

		OptimizePolygonCollider2D.Reduce(collider);

		Assert.Equal(new[] { V(0, 0), V(2, 0), V(2, 2), V(0, 2) }, collider.GetPath(0));
	}

	[Fact]
	public void SmallTurnsAddUpUntilTheyPassTheThreshold()
	{
		// a circle in 36 steps of 10 degrees: a point is kept each time the turn since the last kept one passes 35 degrees
		// (counted from the first edge, in one pass: every 4th point from the 4th on)
		var circle = new Vector2[36];
		for (int i = 0; i < circle.Length; i++)
			circle[i] = V(10f * MathF.Cos(i * MathF.PI / 18f), 10f * MathF.Sin(i * MathF.PI / 18f));
		var collider = new PolygonCollider2D();
		collider.SetPath(0, circle);

		OptimizePolygonCollider2D.Reduce(collider);

		Vector2[] kept = collider.GetPath(0);
		Assert.Equal(8, kept.Length);
		for (int i = 0; i < kept.Length; i++)
			Assert.Equal(circle[4 * i + 4], kept[i]);
	}

	[Fact]
	public void OnlyTheLargestPathIsKept()
	{
		// the largest path wins whether or not it was reduced (paths under 4 points are left as they are)
		var collider = new PolygonCollider2D { pathCount = 3 };
		collider.SetPath(0, new[] { V(0, 0), V(1, 0), V(0, 1) });
		collider.SetPath(1, Square(5, 5));
		collider.SetPath(2, new[] { V(0, 0), V(1, 0), V(1, 1), V(0, 1) });
		OptimizePolygonCollider2D.Reduce(collider);
		Assert.Equal(1, collider.pathCount);
		Assert.Equal(new[] { V(5, 5), V(7, 5), V(7, 7), V(5, 7) }, collider.GetPath(0));

		collider = new PolygonCollider2D { pathCount = 2 };
		collider.SetPath(0, Square(0, 0));
		collider.SetPath(1, new[] { V(0, 0), V(10, 0), V(0, 10) });
		OptimizePolygonCollider2D.Reduce(collider);
		Assert.Equal(1, collider.pathCount);
		Assert.Equal(new[] { V(0, 0), V(10, 0), V(0, 10) }, collider.GetPath(0));
	}
}
