/*
 * A band member icon whose click hands its member to the caller's band_Controller_charaSelect,
 * unless det_flg is set or there is no caller.
 */
using UnityEngine;

public class band_MakeCharaIcon : common_MakeCharaIcon {

	// クリックされた時
	void onPushDetail_List() {
		Messages.DebugLog("pushed" + gameObject.name + ":" + (called_obj != null ? called_obj.name : ""));
		if (called_obj != null && !det_flg) {
			called_obj.GetComponent<band_Controller_charaSelect>().onPushCharaIcon(mychara);
		}
	}
	void OnBecameVisible() {
		Messages.DebugLog("INVISIBLE");
	}
}
