/*
 * Keeps a static reference to whichever instance last ran Awake, returned by getInstance.
 */
using UnityEngine;


public class Band_Index : MonoBehaviour {
	
	private static Band_Index instance;
	
	// 初期化
	void Awake() 
	{
		instance = this;
	}
	
	// プロパティ
	public static Band_Index getInstance()
	{
		return instance;
	}
	
	void Start() 
	{

	}
	
	void Update() 
	{
		
	}
}
