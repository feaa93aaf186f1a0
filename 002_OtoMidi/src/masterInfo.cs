/// <summary>
/// Master figures the archive shows (how many charas and items there are, from the archive
/// answers) and the attribute icons of the attribute master (m_attr).
/// </summary>
public static class masterInfo
{
	public static int max_chara_num;
	public static int max_item_num;

	/// <summary>
	/// The icon image of an attribute; empty for an attribute the master does not hold.
	/// </summary>
	public static string getElement_Image(int in_attr)
	{
		ElementInfo[] attrs = Cache.mst.attr;
		if (attrs != null)
		{
			foreach (ElementInfo attr in attrs)
			{
				if (attr.id == in_attr) return attr.image_name;
			}
		}
		return string.Empty;
	}
}
