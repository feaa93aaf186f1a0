/*
 * Declares a common_Controller subclass that adds no members.
 */
using UnityEngine;

public class HalloweenGachaAnimator : common_Controller
{
}
