/// <summary>
/// The stage the player has chosen to play, and the event and event kind it was chosen in.
/// </summary>
public static class SelectStageData
{
	public static StageInfoBase stage;
	public static EventInfo eventInfo;
	public static int selected_event_type;

	/// <summary>
	/// The band chosen last on the band select.
	/// </summary>
	public static int band_id = 1;
}
