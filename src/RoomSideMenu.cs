/*
 * The room's side menu: the shop, storage, interior effects, visit and random visit buttons. It
 * hides while a list window or the avatar editing is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomSideMenu : MonoBehaviour
{
	/// <summary>
	/// Keys of buttonHash, one for each serialized button below.
	/// </summary>
	public enum BUTTON_TYPE
	{
		SHOP,
		STORAGE,
		SKILL,
		VISIT,
		RANDOM_VISIT,
	}

	[SerializeField]
	private RoomContext context;
	[SerializeField]
	private GameObject btnShop;
	[SerializeField]
	private GameObject btnStorage;
	[SerializeField]
	private GameObject btnSkill;
	[SerializeField]
	private GameObject btnVisit;
	[SerializeField]
	private GameObject btnRandomVisit;

	/// <summary>
	/// A new dictionary is built on each read, so entries added to or removed from it never reach
	/// the button fields; read it once when several buttons are looked up.
	/// </summary>
	public Dictionary<BUTTON_TYPE, GameObject> buttonHash
	{
		get
		{
			return new Dictionary<BUTTON_TYPE, GameObject>
			{
				{ BUTTON_TYPE.SHOP, btnShop },
				{ BUTTON_TYPE.STORAGE, btnStorage },
				{ BUTTON_TYPE.SKILL, btnSkill },
				{ BUTTON_TYPE.VISIT, btnVisit },
				{ BUTTON_TYPE.RANDOM_VISIT, btnRandomVisit },
			};
		}
	}

	/// <summary>
	/// Shows or hides the whole menu object, every button with it.
	/// </summary>
	public void SetActiveForTopMenu(bool in_active)
	{
		gameObject.SetActive(in_active);
	}

	public void OnShopButton()
	{
		// Shop and storage open the same context.selecter, which is told by its SELECT_TYPE which
		// list to show.
		context.selecter.SetActive(context, RoomModalSelecterBase.SELECT_TYPE.SHOP);
	}

	public void OnStorageButton()
	{
		context.selecter.SetActive(context, RoomModalSelecterBase.SELECT_TYPE.STORAGE);
	}

	public void OnVisitButton()
	{
		// Each tap loads a new visit modal under context.modalParent and gives it the room
		// context, while the random visit modal below is opened without one.
		RoomVisitModal modal = PrefabBehaviour.Load<RoomVisitModal>("Prefabs/Room/Modal/Visit/RoomVisitModal", context.modalParent);
		modal.SetActive(context);
	}

	public void OnRandomVisitButton()
	{
		RandomVisitModal modal = PrefabBehaviour.Load<RandomVisitModal>("Prefabs/Room/Modal/Visit/RandomVisitModal", context.modalParent);
		modal.SetActive();
	}
}
