/*
 * AppData over what MiniJSON parses (Dictionary<string, object>, List<object>, long, double, string,
 * bool or null).
 */
using MiniJSON;

public class MiniJsonData : AppData
{
	public MiniJsonData(object miniJson) : base(miniJson) { }

	protected override AppData Wrap(object child)
	{
		return new MiniJsonData(child);
	}

	/// <summary>Parses JSON text; text that is not JSON gives a null node.</summary>
	public static AppData Deserialize(string json)
	{
		return new MiniJsonData(Json.Deserialize(json));
	}
}
