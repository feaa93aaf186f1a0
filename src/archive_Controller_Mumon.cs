/*
 * Character archive grid built on the shared character-select base. setActive sorts all characters
 * by id and keeps the archived map. getDispCharas swaps in archived entries and marks them open
 * before sorting for display. makeCharaIcon builds each icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class archive_Controller_Mumon : common_Controller_charaSelect {
	
	public GameObject o_parent;
	private CharaInfo[] all_charas;
	private Dictionary<int,CharaInfo> arc_charas;
	
	void Start () {
		
	}
	
	public void setActive(CharaInfo[] al_charas,Dictionary<int,CharaInfo> a_charas) {
		all_charas = SortObjects.sortChara_ID(al_charas,false);
		arc_charas = a_charas;
		setActive ();
	}
	
	public override void makeCharaIcon(int i,int max_num,CharaInfo i_chara) {
		InstantiateObjects ("Prefabs/C_CommonItems/archive/","charaButton",t_table.gameObject);
		GameObject o_mycharaicon = t_table.FindChild ("charaButton").gameObject;
		o_mycharaicon.GetComponent<archive_MakeCharaIcon> ().setActive (i, i_chara, true, charaAtlas,this.gameObject);
		// With max_num 10, icons 0 and 9 get active_flg false and icons 1 to 8 get true.
		if (i == 0 || i >= max_num-1) {
			o_mycharaicon.GetComponent<debug_CheckVisibleSprite>().active_flg = false;
		} else {
			o_mycharaicon.GetComponent<debug_CheckVisibleSprite>().active_flg = true;
		}
	}
	
	/// <summary>
	/// Writes the archived objects into all_charas in place, so the swap and open_flg stay for
	/// later calls. i_sort_id is ignored; sort 0 is always passed on.
	/// </summary>
	public override CharaInfo[] getDispCharas(int i_sort_id) {
		Messages.DebugLog ("getDispCharas");
		for (int n=0;n<all_charas.Length;n++) {
			if(arc_charas.ContainsKey(all_charas[n].id)) {
				all_charas[n] = arc_charas[all_charas[n].id];
				all_charas[n].open_flg = true;
			}
		}

		return getsort_charas (all_charas,0);
		
	}

	public override void onPushCharaIcon (CharaInfo i_chara) {
	}
}
