/*
 * Parses SVG markup into vector path data. OtoSvg loads XML from a text asset, byte array or
 * stream, registers the path validators, and builds one OtoSvgPath for each path element under the
 * root. Each OtoSvgPath tokenizes its d attribute and turns move, line, horizontal, vertical,
 * cubic and quadratic commands into OtoVectorPathData curves, tracking the current point and the
 * previous control points. Commands are looked up case-insensitively in a static table filled by
 * the static constructor, and lowercase letters mark coordinates relative to the current point.
 * Close-path and arc commands add no curves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;
using System.Text.RegularExpressions;

public class OtoSvgPath {

    public enum COMMAND
    {
        INVALID,
        MOVE_TO,
        CLOSE_PATH,
        LINE_TO,
        HORIZONTAL_LINE_TO,
        VERTICAL_LINE_TO,
        CUBIC_CURVE_TO,
        SHORTHAND_CUBIC_CURVE_TO,
        QUADRATIC_CURVE_TO,
        SHORTHAND_QUADRATIC_CURVE_TO,
        ELLIPTICAL_ARC,
    }

    /// <summary>
    /// Maps uppercase command letters to COMMAND values; because ParseAsCommand uppercases tokens
    /// first, 'm' and 'M' both resolve to MOVE_TO.
    /// </summary>
    protected static Dictionary<string, COMMAND> _commandDict;
        
	public OtoSvgPath()
	{
		StrokeColor = Color.white;
		StrokeWidth = 1;
		Path = default(OtoVectorPathData.Path);
	}

	public Color StrokeColor { get; set; }

	public int StrokeWidth { get; set; }

    public static OtoVectorPathData.Point ToPoint(Vector2 v)
    {
        return new OtoVectorPathData.Point() { x = v.x, y = v.y };
    }
    
    /// <summary>
    /// Two-point curve; ReadPathData emits one for each line, horizontal or vertical step.
    /// </summary>
    public static OtoVectorPathData.Curve CreateLineSegment(Vector2 start, Vector2 end)
    {
        var curve = new OtoVectorPathData.Curve();
        curve.type = OtoVectorPathData.CURVE_TYPE.LINE_SEGMENT;
        curve.coords = new OtoVectorPathData.Point[2];
        curve.coords[0] = ToPoint(start);
        curve.coords[1] = ToPoint(end);

        return curve;
    }

    /// <summary>
    /// Copies the points in order into one curve; an empty array gives a curve with no coordinates.
    /// </summary>
    public static OtoVectorPathData.Curve CreateSegmentedLine(Vector2[] points)
    {
        var curve = new OtoVectorPathData.Curve();
        curve.type = OtoVectorPathData.CURVE_TYPE.SEGMENTED_LINE;
        OtoVectorPathData.Point[] segments = new OtoVectorPathData.Point[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            segments[i] = ToPoint(points[i]);
        }
        curve.coords = segments;
    
        return curve;
    }

    /// <summary>
    /// Coordinates are stored as start, control, end, in the order ReadPathData passes them.
    /// </summary>
    public static OtoVectorPathData.Curve CreateQuadraticBezierCurve(Vector2 start, Vector2 control0, Vector2 end)
    {
        OtoVectorPathData.Curve curve = new OtoVectorPathData.Curve();
        curve.type = OtoVectorPathData.CURVE_TYPE.QUADRATIC_BEZIER_CURVE;
        curve.coords = new OtoVectorPathData.Point[3];
        curve.coords[0] = ToPoint(start);
        curve.coords[1] = ToPoint(control0);
        curve.coords[2] = ToPoint(end);

        return curve;
    }

    public static OtoVectorPathData.Curve CreateCubicBezierCurve(Vector2 start, Vector2 control0, Vector2 control1, Vector2 end)
    {
        OtoVectorPathData.Curve curve = new OtoVectorPathData.Curve();
        curve.type = OtoVectorPathData.CURVE_TYPE.CUBIC_BEZIER_CURVE;
        curve.coords = new OtoVectorPathData.Point[4];
        curve.coords[0] = ToPoint(start);
        curve.coords[1] = ToPoint(control0);
        curve.coords[2] = ToPoint(control1);
        curve.coords[3] = ToPoint(end);

        return curve;
    }
    
    /// <summary>
    /// Only the d attribute fills Path; without it, Path keeps the default set in the constructor.
    /// </summary>
    public void Read( XmlElement path)
    {
        if (path.HasAttribute ("stroke")) {
            string strokeStr = path.GetAttribute("stroke");
        } 
        if (path.HasAttribute ("width")) {
            string widthStr = path.GetAttribute("stroke-width");
        }
        if (path.HasAttribute ("d")) {
            string d = path.GetAttribute("d");
            ReadPathData (d);
        }
    }
    
    public static bool IsCommand(string token)
    {
        return ParseAsCommand(token) != COMMAND.INVALID;
    }
    
    /// <summary>
    /// True only for a known command whose first character is lowercase, so 'l' qualifies but 'L'
    /// and 'x' do not.
    /// </summary>
    public static bool IsCommandWithRelativeCoord(string token)
    {
        bool isLower = token.Length > 0 && char.IsLower(token[0]);
        return IsCommand(token) && isLower;
    }
    
    /// <summary>
    /// Any token missing from the table, including an empty string or a number, gives INVALID.
    /// </summary>
    public static COMMAND ParseAsCommand(string token)
    {
        COMMAND result;
        string tokenUpper = token.ToUpper();
        if (_commandDict.ContainsKey(tokenUpper))
        {
            result = _commandDict[tokenUpper];
        }
        else
        {
            result = COMMAND.INVALID;
        }

        return result;
    }
    
    public static COMMAND ReadCommand(Queue<string> tokens)
    {
        string token = tokens.Dequeue();
        return ParseAsCommand(token);
    }

    public static bool IsFloat(string token)
    {
        float result = ParseAsFloat(token);
        return !float.IsNaN(result);
    }

    /// <summary>
    /// The invariant culture makes '1.5' parse the same under any locale. A FormatException becomes
    /// NaN, which IsFloat reads as not a number.
    /// </summary>
    public static float ParseAsFloat(string token)
    {
        float result;
        try
        {
            result = Single.Parse(token, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (FormatException)
        {
            result = Single.NaN;
        }

        return result;
    }

    public static float ReadFloat(Queue<string> tokens)
    {
        string token = tokens.Dequeue();
        return ParseAsFloat(token);
    }
    
    /// <summary>
    /// Decides whether a command's argument list goes on. It returns false on an empty queue or
    /// when the next token is a command letter, which ends the repeat loops in ReadPathData.
    /// </summary>
    public static bool FloatIsReadyToReadFrom(Queue<string> tokens)
    {
        if (tokens.Count == 0)
            return false;
        string token = tokens.Peek();
        return IsFloat(token);
    }
    
    public static Vector2 ReadCoord(Queue<string> tokens)
    {
        float x = ReadFloat(tokens);
        float y = ReadFloat(tokens);
        return new Vector2(x, y);
    }

    /// <summary>
    /// Runs before any static member is used, so _commandDict is ready for ParseAsCommand.
    /// </summary>
    static OtoSvgPath()
    {
        Dictionary<string, COMMAND> dict = new Dictionary<string, COMMAND>();
        dict.Add("M", COMMAND.MOVE_TO);
        dict.Add("Z", COMMAND.CLOSE_PATH);
        dict.Add("L", COMMAND.LINE_TO);
        dict.Add("H", COMMAND.HORIZONTAL_LINE_TO);
        dict.Add("V", COMMAND.VERTICAL_LINE_TO);
        dict.Add("C", COMMAND.CUBIC_CURVE_TO);
        dict.Add("S", COMMAND.SHORTHAND_CUBIC_CURVE_TO);
        dict.Add("Q", COMMAND.QUADRATIC_CURVE_TO);
        dict.Add("T", COMMAND.SHORTHAND_QUADRATIC_CURVE_TO);
        dict.Add("A", COMMAND.ELLIPTICAL_ARC);
        _commandDict = dict;
    }

    // Read path data according to SVG specification
    // https://www.w3.org/TR/SVG/paths.html#PathData
    public void ReadPathData(string d) {
        // preprocess: automatically insert space around command characters.
        d = new Regex("([a-df-zA-DF-Z])").Replace(d, " $1 ");
        // next, insert space before minus signs
        d = new Regex("(?<![eE])([-+])").Replace(d, " $1");
        // Collapses comma and whitespace runs into single spaces. After Trim, 'M10,-5L3 4' yields
        // M, 10, -5, L, 3, 4; because e and E are left out of both patterns above, '1e-3' stays
        // one token.
        d = new Regex("[,\\s]+").Replace(d, " ");
        d = d.Trim();
        // Split with no arguments splits on whitespace. An empty d leaves one empty token, which
        // parses as INVALID and ends the loop with no curves.
        Queue<string> tokens = new Queue<string>(d.Split());
        List<OtoVectorPathData.Curve> curves = new List<OtoVectorPathData.Curve>();

        // current point
        Vector2 prev = Vector2.zero;
        // lastControl holds the second control of the previous cubic for S; nextControl holds the
        // first control, which T reuses on the quadratic side.
        Vector2 nextControl = Vector2.zero;
        Vector2 lastControl = Vector2.zero;

        // nextPoint is the current point: each command starts from it and leaves its endpoint
        // there, while prev holds the start of the segment being built.
        Vector2 nextPoint = Vector2.zero;

        // Each pass consumes one command token and then its arguments; a number where a command is
        // expected reads as INVALID and is dropped.
        do
        {
            string token = tokens.Peek();
            // The relative flag is read before ReadCommand dequeues the token, and it stays fixed
            // for every repeated argument set of this command.
            bool relative = IsCommandWithRelativeCoord(token);
            COMMAND command = ReadCommand(tokens);
            switch (command)
            {
                case COMMAND.MOVE_TO:
                case COMMAND.LINE_TO:
                    if (command == COMMAND.MOVE_TO)
                    {
                        prev = ReadCoord(tokens);
                        // A relative move is offset from the current point, so from (10,10), 'm 5
                        // 0' gives (15,10).
                        if (relative) {
                            prev += nextPoint;
                        }
                        nextPoint = prev;
                        // Extra pairs after a move are implicit line-tos and fall into the line
                        // loop below with the same relative flag; the break leaves only the
                        // switch.
                        if (FloatIsReadyToReadFrom(tokens))
                        {
                            command = COMMAND.LINE_TO;
                            token = relative ? "l" : "L";
                        } else
                        {
                            // end processing
                            break;
                        }
                    }
                    // Each pair adds one segment from the previous endpoint, so 'L 1 1 2 2' from
                    // (0,0) yields (0,0)-(1,1) and (1,1)-(2,2).
                    do
                    {
                        prev = nextPoint;
                        nextPoint = ReadCoord(tokens);
                        if (relative) {
                            nextPoint += prev;
                        }

                        var curve = CreateLineSegment(prev, nextPoint);
                        curves.Add(curve);   
                    } while (FloatIsReadyToReadFrom(tokens));
                    break;

                case COMMAND.HORIZONTAL_LINE_TO:
                    do
                    {
                        prev = nextPoint;
                        // Keeps y and replaces only x, so from (3,4), 'h 2' gives (5,4).
                        nextPoint.y = prev.y;
                        nextPoint.x = ReadFloat(tokens);
                        if (relative) {
                            nextPoint.x += prev.x;
                        }

                        var curve = CreateLineSegment(prev, nextPoint);
                        curves.Add(curve);   
                    } while (FloatIsReadyToReadFrom(tokens));
                    break;

                case COMMAND.VERTICAL_LINE_TO:
                    do
                    {
                        prev = nextPoint;
                        nextPoint.x = prev.x;
                        nextPoint.y = ReadFloat(tokens);
                        if (relative) {
                            nextPoint.y += prev.y;
                        }
                        var curve = CreateLineSegment(prev, nextPoint);
                        curves.Add(curve);   
                    } while (FloatIsReadyToReadFrom(tokens));
                    break;

                case COMMAND.CUBIC_CURVE_TO:
                case COMMAND.SHORTHAND_CUBIC_CURVE_TO:
                    do
                    {
                        prev = nextPoint;
                        // For S, the first control is derived rather than read; absolutely, from
                        // (4,4) with previous second control (3,2), it is (5,6).
                        if (command == COMMAND.SHORTHAND_CUBIC_CURVE_TO)
                        {
                            nextControl = relative ? nextPoint - lastControl : nextPoint * 2 - lastControl;
                        }
                        else
                        {
                            nextControl = ReadCoord(tokens);
                        }
                        lastControl = ReadCoord(tokens);
                        nextPoint = ReadCoord(tokens);
                        // Every point of a relative segment is offset from the segment start prev,
                        // not from each other.
                        if (relative) {
                            nextControl += prev;
                            lastControl += prev;
                            nextPoint += prev;
                        }
                        OtoVectorPathData.Curve curve = CreateCubicBezierCurve(prev, nextControl, lastControl, nextPoint);
                        curves.Add(curve);   
                    } while (FloatIsReadyToReadFrom(tokens));
                    break;

                case COMMAND.QUADRATIC_CURVE_TO:
                case COMMAND.SHORTHAND_QUADRATIC_CURVE_TO:
                    do
                    {
                        prev = nextPoint;
                        if (command == COMMAND.SHORTHAND_QUADRATIC_CURVE_TO)
                        {
                            // T derives its control from the one stored in nextControl, using the
                            // same reflection as S.
                            nextControl = relative ? nextPoint - nextControl : nextPoint * 2 - nextControl;
                        }
                        else
                        {
                            nextControl = ReadCoord(tokens);
                        }
                        nextPoint = ReadCoord(tokens);
                        if (relative) {
                            nextControl += prev;
                            nextPoint += prev;
                        }
                        OtoVectorPathData.Curve curve = CreateQuadraticBezierCurve(prev, nextControl, nextPoint);
                        curves.Add(curve);   
                    } while (FloatIsReadyToReadFrom(tokens));
                    break;

                case COMMAND.CLOSE_PATH:
                    // unsupported
                    break;

                case COMMAND.ELLIPTICAL_ARC:
                    // unsupported
                    break;
            }

        } while (tokens.Count != 0);

        // Register data
        Path.curves = new OtoVectorPathData.Curve[curves.Count];
        // Replaces Path.curves, so each call discards the curves from an earlier call.
        curves.CopyTo(Path.curves, 0);
    }
    
	public OtoVectorPathData.Path Path;
}

public class OtoSvg
{
    /// <summary>
    /// Holds one entry per path element of the last document read; Read(XmlElement) clears it
    /// first.
    /// </summary>
    public List<OtoSvgPath> Paths;
    public Vector2 StartPoint { get;  protected set;}
    public int Width { get; protected set; }
    public int Height { get; protected set; }

    public OtoSvg()
    {
        Paths = new List<OtoSvgPath>();
    }

    /// <summary>
    /// Every overload ends in Read(XmlElement): the asset's bytes become a MemoryStream, which is
    /// loaded as XML.
    /// </summary>
    public void Read( TextAsset asset)
    {
        Read(asset.bytes);
    }

    
    public void Read( byte[] bytes )
    {
        var memStream = new System.IO.MemoryStream(bytes);
        
        Read(memStream);
    }
    
    public void Read( System.IO.Stream stream)
    {
        // StreamReader follows a byte order mark when one is present, and otherwise uses its
        // default encoding.
        bool detectEncodingFromByteOrderMarks = true;
        StreamReader reader = new StreamReader(stream, detectEncodingFromByteOrderMarks);
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, loading does not fetch external resources such as a DTD.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(reader);

        XmlElement element = xmlDoc.DocumentElement;
        Read(element);
    }
        
	public void Read( XmlElement svg)
	{
		// Registration runs on every call, before any path is parsed.
		OtoVectorPathData.Validators.Register();
        
        Paths.Clear();
		// Matches path elements at any depth below the root, in document order.
		var pathElements = svg.GetElementsByTagName( "path");
		foreach (XmlElement pathElement in pathElements) {
			var otoSvgPath = new OtoSvgPath();
			otoSvgPath.Read( pathElement);
			Paths.Add(otoSvgPath);
		}
	}
    
}
