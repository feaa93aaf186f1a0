/*
 * An AppData tree built in code: Map and Array give new empty nodes, and a string casts to a leaf.
 */
using System.Collections.Generic;

public class TreeData : AppData
{
	public TreeData(object value) : base(value) { }

	protected override AppData Wrap(object child)
	{
		return new TreeData(child);
	}

	public static TreeData Map
	{
		get { return new TreeData(new Dictionary<string, object>()); }
	}

	public static TreeData Array
	{
		get { return new TreeData(new List<object>()); }
	}

	public static explicit operator TreeData(string value)
	{
		return new TreeData(value);
	}
}
