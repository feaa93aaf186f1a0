/// <summary>
/// The event shown in the room: the event and its row of the event list.
/// </summary>
public class RoomEventController : common_Controller
{
	public EventInfo eventInfo;
	public EventList eventList;
}
