/*
 * Archive item icon: pushing a nonzero item opens its detail through C1_Archive's controller.
 */
using UnityEngine;

public class archive_MakeItemIcon:common_MakeItemIcon {

	void Start () {
	}

	void onPushItemIcon() {
		if (myItem.id != 0) {
			GameObject.Find("C1_Archive").GetComponent<archive_Controller>().onPushDetail(myItem);
		}
	}

}
