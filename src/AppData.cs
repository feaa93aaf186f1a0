/*
 * A node of JSON-like data that screens read without casting each level by hand: a map (string keys,
 * in insertion order), an array, a leaf value or null. Indexers give child nodes of the same kind,
 * setting a key or index -1 on a null node makes it a map or an array, and the explicit casts read a
 * leaf as string, int or long. A map enumerates KeyValuePair<object, object> of key and child node,
 * an array its child nodes. TreeData builds trees in code; MiniJsonData wraps what MiniJSON parses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public abstract class AppData : IEnumerable
{
	protected object node;

	protected AppData(object node)
	{
		this.node = node is AppData data ? data.node : node;
	}

	/// <summary>A node of the same kind over a child value.</summary>
	protected abstract AppData Wrap(object child);

	IDictionary<string, object> map { get { return node as IDictionary<string, object>; } }
	IList<object> array { get { return node as IList<object>; } }

	public bool isNull { get { return node == null; } }
	public bool isMap { get { return map != null; } }
	public bool isArray { get { return array != null; } }

	public int Count
	{
		get { return isMap ? map.Count : isArray ? array.Count : 0; }
	}

	public bool ContainsKey(string key)
	{
		return isMap && map.ContainsKey(key);
	}

	public bool ContainsKey(int index)
	{
		return isArray ? index >= 0 && index < array.Count : ContainsKey(index.ToString());
	}

	public AppData this[string key]
	{
		get { return Wrap(isMap && map.TryGetValue(key, out object v) ? v : null); }
		set
		{
			if (node == null) node = new Dictionary<string, object>();
			map[key] = value == null ? null : value.node;
		}
	}

	/// <summary>Index -1 appends to an array.</summary>
	public AppData this[int index]
	{
		get
		{
			if (isArray) return Wrap(index >= 0 && index < array.Count ? array[index] : null);
			return this[index.ToString()];
		}
		set
		{
			if (node == null) node = new List<object>();
			if (!isArray) { this[index.ToString()] = value; return; }
			object v = value == null ? null : value.node;
			if (index < 0 || index == array.Count) array.Add(v); else array[index] = v;
		}
	}

	public IEnumerator GetEnumerator()
	{
		if (isMap)
		{
			foreach (KeyValuePair<string, object> pair in map) yield return new KeyValuePair<object, object>(pair.Key, Wrap(pair.Value));
		}
		else if (isArray)
		{
			foreach (object item in array) yield return Wrap(item);
		}
	}

	public static explicit operator string(AppData data)
	{
		if (data == null || data.node == null) return null;
		return Convert.ToString(data.node, CultureInfo.InvariantCulture);
	}

	public static explicit operator long(AppData data)
	{
		if (data == null || data.node == null) return 0;
		if (data.node is string s) return (long)double.Parse(s, CultureInfo.InvariantCulture);
		return Convert.ToInt64(data.node, CultureInfo.InvariantCulture);
	}

	public static explicit operator int(AppData data)
	{
		return (int)(long)data;
	}

	public override string ToString()
	{
		return (string)this;
	}

	/// <summary>Reads a leaf date ("2016-04-01 12:00:00"); a null node or text that is no date gives DateTime.MinValue.</summary>
	public static explicit operator DateTime(AppData data)
	{
		DateTime date;
		DateTime.TryParse((string)data, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
		return date;
	}
}
