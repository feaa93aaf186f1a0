/*
 * Item archive list limited to score items. For each id 1 through max_item_num it scans the array
 * and creates an icon for each match whose syurui is ITEM_MSCR.
 */
using UnityEngine;

public class archive_Controller_Evolv:common_Controller {
	private const int ITEM_EFCT = 1; //エフェクト
	private const int ITEM_INST = 2; //楽器
	private const int ITEM_MSCR = 3; //譜面
	
	public GameObject o_parent;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setActive(ItemInfo[] a_items) {
		Debug.Log ("start_enchant" + a_items.Length);

		for (int i=0;i<masterInfo.max_item_num;i++) {
			ItemInfo m_item = new ItemInfo();
			for (int n=0;n<a_items.Length;n++) {
				// Linear scan per id, so the cost is max_item_num times the array length. A
				// duplicate id in the array yields one icon per copy.
				if(a_items[n].id == i+1) {
					Debug.Log ("get_item" + a_items[n].id);
					m_item = a_items[n];
					if(m_item.syurui == ITEM_MSCR){
						InstantiateObjects("Prefabs/C_CommonItems/archive/","ItemButton",o_parent);
						o_parent.transform.FindChild ("ItemButton").GetComponent<archive_MakeItemIcon>().setActive(i,m_item);
					}
				}
			}
		}
	}
}
