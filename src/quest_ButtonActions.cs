using UnityEngine;

public class quest_ButtonActions : MonoBehaviour {
	
	public int btnID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setID(int i)
	{
		btnID = i;
	}

	public void OnPushNextData()
	{
		Debug.Log ("onPushSearchlListItem");
		Debug.Log ("btnID: " + btnID);
		GameObject.Find ("RankingModal").GetComponent<quest_Controller_RankingModal> ().OnPushNextData ();
	}
}
