/// <summary>
/// A sparkle over an event's piece or star: shown, it plays once.
/// </summary>
public class EventSparkEffect : SBRBehaviour
{
	public void SetActive()
	{
		gameObject.SetActive(true);
	}
}
