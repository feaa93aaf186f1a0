// Stand-in for NGUI's check box: no touches arrive, so it is never toggled.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
}
