// Stand-in for NGUI's image button: the sprite it shows, coloured by the game (no touches arrive here).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
}
