/*
 * Attaches no behaviour; Start and Update are both empty.
 */
using UnityEngine;

public class band_TutorialEvolvDetail : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
