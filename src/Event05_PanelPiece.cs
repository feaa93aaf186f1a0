/*
 * One tile of the panel sheet. SetActive picks the sprite by play_type, sizes the tile and its
 * collider, hides cleared tiles and scales the clear icon. Taps go to the receiver unless a modal
 * is appearing. The open animation calls back midway to start the star effect and at its end to
 * hide the tile, mark the clear effect finished and open the mission clear modal.
 */
using UnityEngine;

public class Event05_PanelPiece : SBRBehaviour
{
	public const string PREFAB_NAME = "Event05_PanelPiece";

	public UILabel labelPanelPieceText;

	public UISprite spritePanelPiece;

	public GameObject objectClearIcon;

	public UITexture texturePieceShine;

	public Animator animator;

	public AudioClip panelpieceOpenSe;

	public Event05_StarEffect starEffect;

	private IEvent05_PanelPieceAction eventRecevier;

	private GameObject objectPanelHome;

	private EventInfo eventInfo;

	private EventPanelData panelInfo;

	private EventPanelPieceData pieceInfo;

	private Vector2 pieceSizeRate;

	public void SetActive(IEvent05_PanelPieceAction in_eventRecevier, EventInfo in_eventInfo, EventPanelData in_panelInfo, EventPanelPieceData in_pieceInfo, Vector2 in_size, GameObject in_modalParent)
	{
		eventRecevier = in_eventRecevier;
		eventInfo = in_eventInfo;
		panelInfo = in_panelInfo;
		pieceInfo = in_pieceInfo;
		objectPanelHome = in_modalParent;
		if (pieceInfo.play_type == 0)
		{
			spritePanelPiece.spriteName = "piece01";
		}
		else
		{
			spritePanelPiece.spriteName = "piece02";
		}
		// The ratio is taken against the prefab scale before SetPieceSize overwrites it; for a
		// prefab scale of 100 and in_size 150 it is 1.5.
		pieceSizeRate.x = in_size.x / spritePanelPiece.transform.localScale.x;
		pieceSizeRate.y = in_size.y / spritePanelPiece.transform.localScale.y;
		SetClearIcon();
		SetPieceSize(in_size);
		// A clear_state of 2 or more hides the tile's sprite and text.
		bool flag = pieceInfo.clear_state >= 2;
		spritePanelPiece.gameObject.SetActive(!flag);
		labelPanelPieceText.gameObject.SetActive(!flag);
		// The text wraps at 80% of the tile width; a 200-wide tile gives 160.
		labelPanelPieceText.lineWidth = (int)(in_size.x * 0.8f);
		labelPanelPieceText.text = pieceInfo.piece_text;
	}

	private void SetClearIcon()
	{
		// The icon is rescaled only for a cleared piece, and not when the event has closed with
		// the panel's clear_state above 0.
		bool flag = pieceInfo.clear_state >= 2;
		flag &= !(eventInfo.IsEventClose() && panelInfo.clear_state > 0);
		if (flag)
		{
			float num = pieceSizeRate.x;
			float num2 = 1.5f;
			// The scale is capped at 1.5, so a rate of 2.0 gives 1.5 and 0.8 stays 0.8.
			num = ((!(num > num2)) ? num : num2);
			objectClearIcon.transform.localScale = new Vector2(num, num);
		}
	}

	private void SetPieceSize(Vector2 in_size)
	{
		spritePanelPiece.transform.localScale = new Vector3(in_size.x, in_size.y, 0f);
		texturePieceShine.transform.localScale = new Vector3(in_size.x, in_size.y, 0f);
		// The tap area is resized with the tile when a BoxCollider is present.
		BoxCollider boxCollider = base.collider as BoxCollider;
		if (boxCollider != null)
		{
			boxCollider.size = new Vector3(in_size.x, in_size.y, 0f);
		}
	}

	public void StartOpenClearEffect()
	{
		animator.SetTrigger("PanelPieceOpen");
		if (panelpieceOpenSe != null)
		{
			playSE(panelpieceOpenSe);
		}
	}

	private void OnSelectPanelPiece()
	{
		if (!ObjectManager.Instance.sceneCon.modalApearing)
		{
			eventRecevier.OnSelectPanelPiece(pieceInfo);
		}
	}

	public void OnOpenPanelPieceAnimationMiddle()
	{
		starEffect.SetActive();
	}

	/// <summary>
	/// Called at the end of the open animation; SetClearIcon runs again after the clear effect is
	/// marked finished.
	/// </summary>
	public void OnOpenPanelPieceAnimationFinished()
	{
		spritePanelPiece.gameObject.SetActive(false);
		labelPanelPieceText.gameObject.SetActive(false);
		pieceInfo.SetClearEffectFinish();
		SetClearIcon();
		GameObject gameObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event05/", "Event05_MissionClearModal", objectPanelHome);
		Event05_MissionClearModal component = gameObject.GetComponent<Event05_MissionClearModal>();
		component.SetActive(eventRecevier, panelInfo, pieceInfo);
	}
}
