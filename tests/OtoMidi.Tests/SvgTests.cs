using System.Text;
using OtoVectorPathData;
using UnityEngine;
using Xunit;

public class SvgTests
{
	static OtoSvg Read(params string[] ds)
	{
		var xml = new StringBuilder("<?xml version=\"1.0\"?><svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\">");
		foreach (string d in ds)
			xml.Append("<path stroke=\"#000\" d=\"" + d + "\"/>");
		var svg = new OtoSvg();
		svg.Read(new TextAsset(Encoding.UTF8.GetBytes(xml + "</svg>")));
		return svg;
	}

	// each curve as "TYPE x,y x,y …"
	static string[] Curves(OtoSvg svg, int path)
	{
		Curve[] curves = svg.Paths[path].Path.curves;
		var s = new string[curves.Length];
		for (int i = 0; i < curves.Length; i++)
		{
			s[i] = curves[i].type.ToString();
			foreach (Point p in curves[i].coords)
				s[i] += " " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		return s;
	}

	[Fact]
	public void ReadsEachPathIntoCurves()
	{
		OtoSvg svg = Read("M10 20 L30 20 H40 V0", "M0 0 Q5 10 10 0 C10 5 20 5 20 0", "");

		Assert.Equal(3, svg.Paths.Count);
		Assert.Equal(new[] { "LINE_SEGMENT 10,20 30,20", "LINE_SEGMENT 30,20 40,20", "LINE_SEGMENT 40,20 40,0" }, Curves(svg, 0));
		Assert.Equal(new[] { "QUADRATIC_BEZIER_CURVE 0,0 5,10 10,0", "CUBIC_BEZIER_CURVE 10,0 10,5 20,5 20,0" }, Curves(svg, 1));
		// an empty path has no curves
		Assert.Empty(Curves(svg, 2));
	}

	[Fact]
	public void ReadsCompactNumbersRelativeCommandsAndImplicitLines()
	{
		// commas, signs as separators, an exponent, a moveto followed by coordinate pairs (implicit lineto), a second subpath
		OtoSvg svg = Read("m10,10 5-5l-2.5,5e-1h-1v2M0 0 1 1");

		Assert.Equal(new[] {
			"LINE_SEGMENT 10,10 15,5", "LINE_SEGMENT 15,5 12.5,5.5", "LINE_SEGMENT 12.5,5.5 11.5,5.5",
			"LINE_SEGMENT 11.5,5.5 11.5,7.5", "LINE_SEGMENT 0,0 1,1" }, Curves(svg, 0));
	}

	[Fact]
	public void ShorthandCurvesReflectTheLastControlPoint()
	{
		// S and T take as first control point the reflection of the previous one about the current point
		OtoSvg svg = Read("M0 0 C0 10 10 10 10 0 S20 -10 20 0 s10 10 10 0", "M0 0 Q5 10 10 0 T20 0 t10 0");

		Assert.Equal(new[] { "CUBIC_BEZIER_CURVE 0,0 0,10 10,10 10,0", "CUBIC_BEZIER_CURVE 10,0 10,-10 20,-10 20,0",
			"CUBIC_BEZIER_CURVE 20,0 20,10 30,10 30,0" }, Curves(svg, 0));
		Assert.Equal(new[] { "QUADRATIC_BEZIER_CURVE 0,0 5,10 10,0", "QUADRATIC_BEZIER_CURVE 10,0 15,-10 20,0",
			"QUADRATIC_BEZIER_CURVE 20,0 25,10 30,0" }, Curves(svg, 1));
	}
}
