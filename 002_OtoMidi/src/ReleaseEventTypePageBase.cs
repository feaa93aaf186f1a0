/// <summary>
/// A page of an event type's pages (ReleaseEventTypePageController).
/// </summary>
public class ReleaseEventTypePageBase : PageBase
{
	protected ReleaseEventTypePageController sequencer
	{
		get { return pageSequencer as ReleaseEventTypePageController; }
	}
}
