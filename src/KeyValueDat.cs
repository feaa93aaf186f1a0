/// <summary>
/// Plain pair of strings; as a struct it is copied on assignment, and both fields default to null.
/// </summary>
public struct KeyValueDat
{
	public string Key;
	public string Value;
};
