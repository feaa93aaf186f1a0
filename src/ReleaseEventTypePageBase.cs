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
	/// The game has come back to the front: a page whose content ends with time checks it again.
	/// </summary>
	public virtual void UpdateEventPageState()
	{
	}
}
