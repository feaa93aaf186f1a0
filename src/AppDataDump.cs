/*
 * Turns an AppData tree into either plain .NET objects or indented JSON-like text, recursing
 * through maps and arrays. GetObject maps each map node to a dictionary, each array node to a list
 * and each leaf to a string, while Dump builds text node by node and asks GetIndent for the tab
 * depth of each line.
 */
using System.Collections.Generic;

public class AppDataDump
{
	public AppDataDump() { }

	/// <summary>
	/// Repeats a tab indent times, or returns an empty string whenever isIndent is false, so Dump
	/// can switch off all layout with one flag.
	/// </summary>
	private static string GetIndent(int indent, bool isIndent)
	{
        string tap = isIndent == true ? "\t" : string.Empty;
		string result = string.Empty;
		for (int i = 0; i < indent; i++)
		{
			result += tap;
		}

		return result;
	}

	public static object GetObject(AppData data)
    {
        if (data.isMap)
        {
            IDictionary<object, object> dictionary = new Dictionary<object, object>();
            foreach (KeyValuePair<object, object> d in data)
            {
                dictionary.Add(d.Key, GetObject((AppData)d.Value));
            }
            return dictionary;
        } 
        else if( data.isArray )
        {
            List<object> list = new List<object>();
            if( data.Count > 0 )
            {
                foreach( AppData d in data )
                {
                    list.Add(GetObject(d));
                }
            }
            return list;
        }
        else if ( data == null || data.isNull )
        {
            // Null-valued leaves come back as a newline string rather than as null.
            return "\n";
        }

        return (string)data;
    }

    /// <summary>
    /// Every leaf is written in quotes, so numbers also appear as strings; a map holding a to "1"
    /// at indent 0 gives an opening brace, a newline, a tab, "a":"1", a newline and a closing
    /// brace.
    /// </summary>
    private static string Dump(AppData data, bool isIndent = true, int indent = 0)
	{
		string enter = isIndent == true ? "\n" : string.Empty;
		string comma = string.Empty;
		int index = 0;
		if (data == null || data.isNull)
		{
			// A null node prints as an empty quoted string, so a value slot is never left blank.
			return "\"\""; 
		}

		if (data.isMap)
		{
			var result = "{" + enter;

			if (data.Count > 0)
			{
				index = 0;
				foreach (KeyValuePair<object, object> d in data)
				{
					index++;
					// A comma follows every entry except the last, which is found by comparing the
					// running index with Count.
					comma = index < data.Count ? "," : string.Empty;
					result += string.Format("{0}\"{1}\":{2}{3}{4}", GetIndent(indent + 1, isIndent), (string)d.Key, Dump((AppData)d.Value, isIndent, indent+1),
						comma, enter);
				}
			}

			result += GetIndent(indent, isIndent) + "}";

			return result;
		}
		else
		{
			if (data.isArray)
			{
				var result = "[" + enter;

				if (data.Count > 0)
				{
					index = 0;
					foreach (AppData d in data)
					{
						index++;
						comma = index < data.Count ? "," : string.Empty;
						var b = Dump(d, isIndent, indent + 1);
						result += string.Format("{0}{1}{2}{3}", GetIndent(indent + 1, isIndent), b, comma, enter);
					}
				}
				// The closing bracket takes the parent's indent, one level less than the items.
				result += GetIndent(indent, isIndent) + "]";

				return result;
			}
			else
            {				
				return string.Format("\"{0}\"", (string)data);
			}
		}
	}

	/// <summary>
	/// Only maps and arrays return false; null, null-valued and any other node count as strings.
	/// </summary>
	static bool IsString(AppData data)
	{
		if (data == null) return true;

		if (data.isNull) return true;

		if (data.isArray) return false;

		if (data.isMap)	return false;

		return true;
	}
	public static void DumpData(AppData data, string tag = null, string logType = "Develop")
	{
    }
}
