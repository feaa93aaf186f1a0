/*
 * Tests the conversion between JSON-like values and AppData trees, the parsing of query strings,
 * and the reshaping of a column-and-row data set into typed lists and keyed dictionaries. Input
 * comes from MiniJSON text or a query string and goes through UtilAppData. The tests check the
 * shapes that come out: numbers read back as strings, array elements keep their order, and rows
 * that do not fit the columns are dropped.
 */
using System.Collections.Generic;
using MiniJSON;
using Xunit;

public class AppDataTests
{
	[Fact]
	public void PlainValuesGoToAppDataAndBack()
	{
		object value = Json.Deserialize("{\"a\":[\"x\",1,null],\"b\":{\"c\":\"d\"}}");
		var asObjects = new Dictionary<object, object>();
		// The top-level map is copied into a Dictionary<object, object>, the key type that
		// GetAppData is given here.
		foreach (var pair in (Dictionary<string, object>)value) asObjects[pair.Key] = pair.Value;

		AppData data = UtilAppData.GetAppData(asObjects);
		Assert.True(data.isMap);
		// The JSON number 1 reads back as the string "1". The null element stays in place as a
		// node whose isNull is true.
		Assert.Equal("1", (string)data["a"][1]);
		Assert.True(data["a"][2].isNull);

		var back = (Dictionary<object, object>)UtilAppData.ReadAppData(data);
		Assert.Equal(new List<object> { "x", "1", null }, back["a"]);
		Assert.Equal("d", ((Dictionary<object, object>)back["b"])["c"]);
	}

	[Fact]
	public void QueryStringsGoBothWays()
	{
		// The asserts on "a" and "b" show that keys and values are found even with spaces around
		// them. The comma splits b into two elements, so data["b"][1] is "3".
		AppData data = UtilAppData.GetAppDataParameter(" a=1 && b=2,3 ", "&", ",");
		Assert.Equal("1", (string)data["a"]);
		Assert.True(data["b"].isArray);
		Assert.Equal("3", (string)data["b"][1]);
		Assert.Equal("x=1&y=2", UtilAppData.GetStringParameter(UtilAppData.GetAppDataParameter("x=1&y=2")));
		// b holds two elements, so index 1 exists and index 2 is one past the end.
		Assert.True(UtilAppData.ContentsKeys(data, "b", 1));
		Assert.False(UtilAppData.ContentsKeys(data, "b", 2));
	}

	public class Row
	{
		public readonly int id;
		public readonly string name;
		public Row(AppData data) { id = (int)data["id"]; name = (string)data["name"]; }
	}

	/// <summary>
	/// Each row's values line up with cols. pks lists kind before id, so keyed results nest by kind
	/// first. The third row is too short and the fourth is not an array, so both are expected to be
	/// skipped.
	/// </summary>
	const string DataSet = "{\"cols\":[\"id\",\"kind\",\"name\"],\"pks\":[\"kind\",\"id\"],\"rows\":[[\"1\",\"5\",\"red\"],[\"2\",\"5\",\"blue\"],[\"3\"],\"bad\",[\"4\",\"6\",\"green\"]]}";

	[Fact]
	public void DataSetIsReshapedIntoTypedListsAndKeyedDictionariesSkippingBadRows()
	{
		AppData set = MiniJsonData.Deserialize(DataSet);

		IList<Row> rows = UtilAppData.Simple.ReShapeList<Row>(set);
		Assert.Equal(new[] { "red", "blue", "green" }, System.Linq.Enumerable.Select(rows, r => r.name));

		// byKind[5][2] picks kind 5, then id 2, which is the blue row.
		var byKind = UtilAppData.Simple.ReShape<Row, int, int>(set);
		Assert.Equal("blue", byKind[5][2].name);
		Assert.Equal("green", byKind[6][4].name);

		var grouped = UtilAppData.Simple.ReShapeList<Row, int>(set);
		Assert.Equal(2, grouped[5].Count);

		// Without a row type, the tree is keyed by the raw string values: "5" (kind), then "1"
		// (id).
		AppData tree = UtilAppData.Simple.ReShape(set);
		Assert.Equal("red", (string)tree["5"]["1"]["name"]);
	}

	[Fact]
	public void PrimaryKeyMissingFromTheColumnsGivesNothing()
	{
		AppData set = MiniJsonData.Deserialize(DataSet);
		Assert.Null(UtilAppData.Simple.ReShape(set["rows"], new[] { "id", "kind", "name" }, new[] { "nope" }));
	}
}
