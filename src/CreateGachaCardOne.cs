using System;
using UnityEngine;

/// <summary>
/// A card or an item a gacha gave, on its result page: it flies from the middle to its place while
/// growing to finalScale (StartTweenAnimation), each tween telling when it ends; a tapped card is
/// handed on.
/// </summary>
public class CreateGachaCardOne : common_Controller
{
	public const float TWEEN_TIME = 0.3f;

	public Vector3 finalScale = Vector3.one;
	public BromideMakeCardOne cardImage;
	public GameObject objectNew;
	public UILabel labelCount;

	CardInfo myCard;
	bool newFlg;
	Vector3 finalPosition;
	Action onSetTextureEnd;
	Action<CardInfo, bool> onPushCard;
	Action<bool> onTweenEnd;

	/// <summary>
	/// A card: in_finishSetTexture is told once its picture is shown.
	/// </summary>
	public void SetActive(int in_index, float in_posX, float in_posY, CardInfo in_card, bool in_newFlg, Action in_finishSetTexture)
	{
		SetPlace(in_index, in_posX, in_posY);
		myCard = in_card;
		newFlg = in_newFlg;
		onSetTextureEnd = in_finishSetTexture;
		objectNew.SetActive(newFlg);
		cardImage.tapDispModal = false;
		cardImage.setActive(myCard, in_index, gameObject);
	}

	/// <summary>
	/// An item, with its count.
	/// </summary>
	public void SetActive(int in_index, float in_posX, float in_posY, int in_count)
	{
		SetPlace(in_index, in_posX, in_posY);
		labelCount.text = "x" + in_count;
	}

	void SetPlace(int in_index, float in_posX, float in_posY)
	{
		gameObject.name += in_index.ToString().PadLeft(2, '0');
		finalPosition = new Vector3(in_posX, in_posY, 0f);
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.zero;
	}

	void setImageEnd()
	{
		onSetTextureEnd();
	}

	public void StartTweenAnimation(Action<CardInfo, bool> in_onPushCard, Action<bool> in_onTweenEnd)
	{
		onPushCard = in_onPushCard;
		onTweenEnd = in_onTweenEnd;
		TweenScale scale = UITweener.Begin<TweenScale>(gameObject, TWEEN_TIME);
		scale.from = Vector3.zero;
		scale.to = finalScale;
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "OnScaleEnd";
		TweenPosition position = UITweener.Begin<TweenPosition>(gameObject, TWEEN_TIME);
		position.from = Vector3.zero;
		position.to = finalPosition;
		position.eventReceiver = gameObject;
		position.callWhenFinished = "OnPositionEnd";
	}

	void OnScaleEnd()
	{
		onTweenEnd(true);
	}

	void OnPositionEnd()
	{
		onTweenEnd(false);
	}

	void OnPushCard()
	{
		if (myCard != null && onPushCard != null) onPushCard(myCard, newFlg);
	}
}
