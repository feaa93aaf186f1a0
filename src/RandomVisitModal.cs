/*
 * Activation is left entirely to the base class, and RandomVisit does nothing.
 */
using UnityEngine;

public class RandomVisitModal : ModalController
{
	public override void SetActive()
	{
		base.SetActive();
	}

	public void RandomVisit()
	{
	}
}
