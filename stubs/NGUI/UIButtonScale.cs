// Stands in for NGUI's button scale effect: it scales its target on hover and press, and a touch
// never comes here, so it only keeps whether it is on.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
