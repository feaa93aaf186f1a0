/*
 * Calls a registered action when a collider whose GameObject name contains "TriggerArea" enters
 * this object's trigger. FriendSearchList and MailList use this to load more entries. The action
 * is cleared in Awake and can only be set from outside.
 */
using UnityEngine;
using System;

public class ListAddTrigger : MonoBehaviour {

	private	Action	onListAdd;

	public Action	_onListAdd {
		set {
			onListAdd	= value;
		}
		private get {
			return onListAdd;
		}
	}

	void Awake() {
		_onListAdd = null;
	}
	
	private void OnTriggerEnter(Collider other) {

		if(other.gameObject.name.Contains("TriggerArea")){
			if(_onListAdd != null){
				_onListAdd();
			}
		}
	}

}
