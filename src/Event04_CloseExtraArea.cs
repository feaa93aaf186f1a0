/*
 * Drives the locked overlay of an extra area. It shows up to the requested number of chain
 * textures and replays a key close animation about every four seconds. KeyReleaseAnimation stops
 * that loop, plays the release sequence and calls back after about three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event04_CloseExtraArea : SBRBehaviour
{
	public Animator animator;
	public UITexture[] textureChainArray;
	public GameObject touchCut;
	public AudioClip seExtraRelease;
	private float waitTime = 4f;
	private float waitCount = 0f;

	private bool isKeyCloseAnimationLoop = true;
	private System.Action onKeyReleaseFinished;
	
	private void Update()
	{
		if( isKeyCloseAnimationLoop )
		{
			waitCount += Time.deltaTime;
			if( waitCount > waitTime )
			{
				waitCount = 0f;
				animator.SetTrigger("KeyCloseTrigger");
			}
		}
	}
	
	public void SetActive( int in_chainCount )
	{
		if( textureChainArray != null )
		{
			// Stops at the array length, so a count of 5 with 3 textures shows 3, and a count of 0
			// shows none.
			for( int index = 0 ; index < in_chainCount ; ++index )
			{
				if( index >= textureChainArray.Length )
				{
					break;
				}
				textureChainArray[index].gameObject.SetActive( true );
			}
		}
	}
	
	public void KeyReleaseAnimation( System.Action in_onKeyReleaseFinished )
	{
		isKeyCloseAnimationLoop = false;
		onKeyReleaseFinished = in_onKeyReleaseFinished;
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine( "StartKeyRelease" );
	}
	IEnumerator StartKeyRelease()
	{
		touchCut.SetActive( true );
		
		yield return new WaitForSeconds( 2f );
		if( seExtraRelease != null )
		{
			playSE( seExtraRelease );
		}
		animator.SetTrigger( "KeyReleaseTrigger" );
		
		yield return new WaitForSeconds( 1f );
		touchCut.SetActive( false );
		if( onKeyReleaseFinished != null )
		{
			onKeyReleaseFinished();
		}
	}
}
