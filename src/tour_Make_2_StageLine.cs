/*
 * Keeps a UIFilledSprite's fill in step with filledRate, applying the value only when it differs
 * from the last one applied, and relays an animation-end call by name to call_obj.
 */
using UnityEngine;

[RequireComponent(typeof(UIFilledSprite))]
public class tour_Make_2_StageLine : MonoBehaviour {
    public GameObject call_obj;
    public string sendFuncitonName;

    UIFilledSprite fillSprite;

	public float filledRate = 1.0f;
	/// <summary>
	/// The starting value differs from the default 1.0, so the first Update always applies the
	/// fill.
	/// </summary>
	float filledRateBk = 99.0f;
	//////////////////////////////////////////////////
	void Update () {
		if(filledRateBk != filledRate){
			if(fillSprite == null){
				fillSprite = gameObject.GetComponent<UIFilledSprite>();
			}

			fillSprite.fillAmount = filledRate;
            fillSprite.MarkAsChangedLite();
			filledRateBk = filledRate;
		}
	}
    public void endAnimation()
    {
        call_obj.SendMessage(sendFuncitonName,SendMessageOptions.DontRequireReceiver);
    }
}
