/*
 * Reuses the Event09 stage button as it is, adding only an Event10 prefab name.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Event10_StageButton : Event09_StageButton {
	
	public const string PREFAB_NAME = "Event10_StageButton";
	
}
