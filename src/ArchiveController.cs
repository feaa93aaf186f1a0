/**
 * 資料系シーン
**/
using UnityEngine;

public class ArchiveController : RootController
{
	//メインオブジェクト
	private GameObject o_active; 
	
	public void setActive () {
		o_active = null;
		DispCardList();
	}
	
	void DispCardList(){
		// Instantiates the 13_ShowDeckList prefab under this object; the prefab must carry
		// ArchiveShowCardList, whose setActive is called next.
		o_active = InstantiateObjects("Prefabs/13_Archive/", "13_ShowDeckList", gameObject);
		o_active.GetComponent<ArchiveShowCardList>().setActive();
	}
	
	void Update () {
		// Runs checkEnd every frame.
		checkEnd();
	}
}
