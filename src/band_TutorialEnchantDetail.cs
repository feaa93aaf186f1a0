/*
 * Attaches no behaviour; Start and Update are both empty.
 */
using UnityEngine;

public class band_TutorialEnchantDetail : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
