using UnityEngine;

/// <summary>
/// The game's own base of its scene scripts, with the common controller's calls (sounds, prefabs …).
/// </summary>
public class SBRBehaviour : common_Controller
{
}
