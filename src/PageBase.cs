/// <summary>
/// A page of a PageSequencerBase: SetActive starts it with its sequencer, and it leaves the
/// screen when its end flag is set.
/// </summary>
public class PageBase : common_Controller
{
	public PageSequencerBase pageSequencer;

	public virtual void SetActive(PageSequencerBase in_sequencer)
	{
		pageSequencer = in_sequencer;
	}

	protected virtual void Update()
	{
		checkEnd();
	}
}
