using UnityEngine;

public class Event09_Roulette : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}
