/*
 * An area-map controller whose setActive does nothing.
 */
using UnityEngine;

public class tour_Controller_DisplayAreaMap : common_Controller
{
	public void setActive() {
	}
}
