/// <summary>
/// Master figures the archive shows (how many charas and items there are, from the archive
/// answers) and the attribute's icon and name (from the attribute master, m_attr).
/// </summary>
public static class masterInfo
{
	public static int max_chara_num;
	public static int max_item_num;

	/// <summary>
	/// The icon image of an attribute; empty for an attribute the master does not hold.
	/// </summary>
	public static string getElement_Image(int in_id)
	{
		ElementInfo element = getElement(in_id);
		return element != null ? element.image_name : string.Empty;
	}

	public static string getElement_Name(int in_id)
	{
		ElementInfo element = getElement(in_id);
		return element != null ? element.name : string.Empty;
	}

	static ElementInfo getElement(int in_id)
	{
		if (Cache.mst.attr == null) return null;
		foreach (ElementInfo element in Cache.mst.attr)
		{
			if (element.id == in_id) return element;
		}
		return null;
	}
}
