using System.Collections.Generic;

/// <summary>
/// The user's state in an event type ("user_event_info" of EventManager/topOpen). The common one
/// keeps nothing more; the types that keep more (Event03, 05, 07, 09, 10) read it in their own
/// class.
/// </summary>
public class UserEventInfo
{
	public UserEventInfo()
	{
		Init();
	}

	public UserEventInfo(Dictionary<string, object> in_data)
	{
		Init();
		SetInfo(in_data);
	}

	public virtual void Init()
	{
	}

	/// <summary>
	/// isUpdate: the values are taken into what was read before.
	/// </summary>
	public virtual void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false)
	{
	}
}
