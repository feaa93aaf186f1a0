/// <summary>
/// What an event type's pages tell the release event screen that opened them.
/// </summary>
public interface IReleaseEventTypePageMessage
{
	/// <summary>
	/// The pages want the friend screen.
	/// </summary>
	void OnMoveFriendScene();

	/// <summary>
	/// The pages are left (back button on their first page).
	/// </summary>
	void OnEventTypePageExit();

	/// <summary>
	/// The event has ended while its pages were open.
	/// </summary>
	void OnEventEnded();

	/// <summary>
	/// The pages want the event gacha (from the area in_areaId, 0: from the map).
	/// </summary>
	void OnMoveGachaPage(EventTypeInfo.EVENT_TYPE in_eventType, int in_areaId);
}
