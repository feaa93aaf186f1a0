using UnityEngine;

/// <summary>
/// A flash effect played frame by frame once active_flg is set: after its frames it tells call_obj
/// "recvEndFlash" and removes itself.
/// </summary>
public class Common_AnimateTexture : MonoBehaviour
{
	public int frameCount = 8;
	public float framesPerSecond = 16f;
	public bool active_flg;
	public GameObject call_obj;

	float elapsed;

	void Update()
	{
		if (!active_flg) return;
		elapsed += Time.deltaTime;
		if (elapsed * framesPerSecond < frameCount) return;
		active_flg = false;
		if (call_obj != null) call_obj.SendMessage("recvEndFlash", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
