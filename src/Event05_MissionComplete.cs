/*
 * Plays the full-board completion animation. SetActive stores the receiver, the board data and the
 * home object, then fires the animator trigger. The callbacks start staggered star effects and
 * play sounds. At the end they mark the clear effect as shown, open the clear dialog and destroy
 * this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event05_MissionComplete : common_Controller
{
	public const string		PREFAB_NAME		= "Event05_MissionComplete";
	
	public Animator						animator;
	public List<Event05_StarEffect>		starEffects;
	public List<AudioClip>				SeList;
	private IEvent05_PanelPieceAction	eventRecevier;
	private	EventPanelData				panelInfo;
	private GameObject					objectPanelHome;
	
	#region Method.Public

	public void SetActive( IEvent05_PanelPieceAction in_eventRecevier, EventPanelData in_panelInfo, GameObject in_modalParent )
	{
		eventRecevier			= in_eventRecevier;
		panelInfo				= in_panelInfo;
		objectPanelHome			= in_modalParent;
		
		animator.SetTrigger( "MissionCompleteTrigger" );
	}
	#endregion

	#region Coroutine

	/// <summary>
	/// Starts the stars 0.1 s apart, so with five stars the last begins 0.4 s after the first.
	/// </summary>
	private IEnumerator PlayStarEffects()
	{
		foreach( Event05_StarEffect stars in starEffects )
		{
			stars.SetActive();
			yield return new WaitForSeconds( 0.1f );
		}
	}
	#endregion

	#region CallBack
	public void OnMissionCompleteAnimationMiddle()
	{
		StartCoroutine( "PlayStarEffects" );
	}
	
	public void OnMissionCompleteAnimationFinished()
	{
		panelInfo.SetClearEffectFinish();
		
		GameObject obj;
		obj				= InstantiateObjects(
											"Prefabs/2_TourEventItem/ReleaseEvent/Event05/",
											"Event05_MissionClearModal",
											objectPanelHome
											);
		
		Event05_MissionClearModal		script;
		script			= obj.GetComponent<Event05_MissionClearModal>();
		script.SetActive( eventRecevier, panelInfo );
		
		// The dialog is parented to the home object, so it stays after this object is destroyed.
		Utility.DestroyObj( gameObject );
	}
	
	public void OnPlaySe( int in_index )
	{
		// A null list, or an index at or past the count, plays nothing.
		if (SeList != null && in_index < SeList.Count)
		{
			playSE(SeList[in_index]);
		}
	}
	#endregion
}
