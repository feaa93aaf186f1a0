/*
 * Attaches no behaviour; Start and Update are both empty.
 */
using UnityEngine;

public class band_Controller_TutorialBandSelect : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
