/*
 * Serializable vector path data: a Path is an array of Curves, each tagged with a CURVE_TYPE and
 * holding its Point coordinates.
 */
using System;

namespace OtoVectorPathData
{
	public enum CURVE_TYPE
	{
		INVALID = 0,

		LINE_SEGMENT = 1,
		SEGMENTED_LINE = 2,
		QUADRATIC_BEZIER_CURVE = 3,
		CUBIC_BEZIER_CURVE = 4,
	};


	[Serializable]
	public struct Point
	{
		public float x;
		public float y;
	}


	[Serializable]
	public struct Curve
	{
		public CURVE_TYPE type;
		public Point[] coords;
	}


	[Serializable]
	public struct Path
	{
		public Curve[] curves;
	}
}
