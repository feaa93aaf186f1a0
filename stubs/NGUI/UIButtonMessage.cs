// Stand-in for NGUI's button message: names the function sent to the target when the button is
// pushed (no touches arrive here).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
}
