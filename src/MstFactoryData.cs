/// <summary>
/// One row of the factory master (m_factory), keyed by the event it belongs to.
/// </summary>
public class MstFactoryData
{
	public int event_id;

	public MstFactoryData(AppData in_data)
	{
		event_id = (int)in_data["event_id"];
	}
}
