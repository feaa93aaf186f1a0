/*
 * The room extension's show: while it plays, the windows behind it hide; at its end they come
 * back and the extension window closes.
 */
using System;
using System.Collections;
using UnityEngine;

public class RoomExtensionAnimator : PrefabBehaviour
{
	// seconds the show plays
	const float ANIMATION_TIME = 3f;

	private Action callbackEnd;
	private RoomShopItemModal roomShopItemModal;

	public void SetActive(Action in_callbackEnd, RoomContext in_context, RoomShopItemModal in_roomShopItemModal)
	{
		callbackEnd = in_callbackEnd;
		roomShopItemModal = in_roomShopItemModal;
		StartCoroutine(Play());
	}

	public void HideBackObjects()
	{
		if (roomShopItemModal != null) roomShopItemModal.SetVisible(false);
	}

	IEnumerator Play()
	{
		yield return new WaitForSeconds(ANIMATION_TIME);
		if (roomShopItemModal != null) roomShopItemModal.SetVisible(true);
		if (callbackEnd != null) callbackEnd();
		Destroy(gameObject);
	}
}
