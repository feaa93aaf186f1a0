/*
 * Starts every spark effect in its list; the panel piece calls it midway through its open
 * animation, and a null list does nothing.
 */
using System.Collections.Generic;

public class Event05_StarEffect : SBRBehaviour
{
	public List<EventSparkEffect> panelPieceOpenEffect;

	public void SetActive()
	{
		if (panelPieceOpenEffect != null)
		{
			foreach (EventSparkEffect current in panelPieceOpenEffect)
			{
				current.SetActive();
			}
		}
	}
}
