/*
 * Item archive tab. It walks item ids 1 through max_item_num and creates one icon for each id
 * found in the passed map.
 */
using UnityEngine;
using System.Collections.Generic;

public class archive_Controller_Enchant:common_Controller {
	private const int ITEM_EFCT = 1; //エフェクト
	private const int ITEM_INST = 2; //楽器
	private const int ITEM_MSCR = 3; //譜面

	public GameObject o_parent;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setActive(Dictionary<int,ItemInfo> a_items) {
		Messages.DebugLog("start_enchant" + a_items.Count + ":" + masterInfo.max_item_num);

		for (int i=0;i<masterInfo.max_item_num;i++) {
			// Slot i stands for item id i+1. With max_item_num 3, ids 1, 2 and 3 are checked, and
			// missing ids leave no icon.
			if(a_items.ContainsKey(i + 1)) {
				InstantiateObjects("Prefabs/C_CommonItems/archive/","ItemButton",o_parent);
				o_parent.transform.FindChild ("ItemButton").GetComponent<archive_MakeItemIcon>().setActive(i,a_items[i+1]);
			}
		}
	}
}
