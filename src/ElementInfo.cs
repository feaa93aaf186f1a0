/// <summary>
/// One row of the attribute master (m_attr): id, display name and icon image.
/// </summary>
public class ElementInfo
{
	public int id;
	public string name;
	public string image_name;
}
