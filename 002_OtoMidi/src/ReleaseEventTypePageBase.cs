/// <summary>
/// A page of an event type's pages (ReleaseEventTypePageController).
/// </summary>
public class ReleaseEventTypePageBase : PageBase
{
	protected ReleaseEventTypePageController sequencer
	{
		get { return pageSequencer as ReleaseEventTypePageController; }
	}

	/// <summary>
	/// The page checks again what it shows (the event may have ended, a stage's time passed).
	/// </summary>
	public virtual void UpdateEventPageState()
	{
	}
}
