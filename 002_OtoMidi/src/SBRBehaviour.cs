using UnityEngine;

/// <summary>
/// The game's own base of its scene scripts.
/// </summary>
public class SBRBehaviour : MonoBehaviour
{
}
