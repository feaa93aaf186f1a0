/*
 * Archive character icon: pushing opens detail only for a nonzero, unlocked character.
 */
using UnityEngine;

public class archive_MakeCharaIcon : common_MakeCharaIcon {
	public int charanum;
	
	public int bandnum;
	
	void Start () {
	}
	
	void Update () {
		checkCallDetail();
	}
	
	void onPushCharaIcon() {
		if (mychara.id != 0 && mychara.open_flg) {
			callDetail();
		}
	}
}
