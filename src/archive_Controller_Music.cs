using UnityEngine;

public class archive_Controller_Music : common_Controller {

	public GameObject o_parent;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
