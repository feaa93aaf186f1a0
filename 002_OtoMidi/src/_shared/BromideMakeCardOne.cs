using UnityEngine;

/// <summary>
/// One card shown in a list.
/// </summary>
public class BromideMakeCardOne : MonoBehaviour
{
}
