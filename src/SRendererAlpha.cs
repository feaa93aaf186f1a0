using UnityEngine;

/// <summary>
/// The alpha of the object's SpriteRenderer (a sprite library keeps it beside its renderer).
/// </summary>
public class SRendererAlpha : MonoBehaviour
{
}
