using UnityEngine;

/// <summary>
/// A check of a list item's sprites while the list scrolls; active_flg turns it on for the item.
/// </summary>
public class debug_CheckVisibleSprite : MonoBehaviour
{
	public bool active_flg;
}
