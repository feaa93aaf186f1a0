/*
 * Stores a callback through Init, plays one configured clip through Play, and runs the callback
 * when Switch is invoked.
 */
using UnityEngine;
using System;

public class SuperGachaAnimationEventListener : MonoBehaviour
{
	[SerializeField] private Animation animation;
	[SerializeField] private AnimationClip playClip;

	private System.Action callback;

	public void Init(System.Action callback)
	{
		this.callback = callback;
	}

	public void Play()
	{
		animation.Play(playClip.name);
	}

	public void Switch()
	{
		if(callback != null)
		{
			callback();
		}
	}
}
