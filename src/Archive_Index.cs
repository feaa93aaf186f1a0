/*
 * Exposes the most recently awakened instance through getInstance, which returns null until some
 * instance's Awake has run.
 */
using UnityEngine;

public class Archive_Index : MonoBehaviour {

	static Archive_Index instance;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public static Archive_Index getInstance(){
		return instance;
	}

	void Start () {
	
	}
	void Update () {
	
	}
}
