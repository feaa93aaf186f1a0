/*
 * Shows the result of an enhancement. The experience data is either passed in or fetched by a
 * child BromideGetCardExpList for the card's growth_type. GetCardExp then opens the experience
 * modal. When the modal finishes, a level change opens the card detail screen; otherwise
 * close_modal passes the new card to the callback and destroys this object.
 */
using UnityEngine;

public class EnchantController4_EnchantEffect : common_Controller {

	public static readonly string PREFAB_NAME = "23_4_EnchantEffect";
	System.Action<CardInfo> CallBack;
	CardInfo newCard;
	CardInfo orgCard;

	public GameObject enchantExpModal;

	ExpBromideData bromideExp;

        public void setActive(CardInfo newcard, CardInfo card_bk, ExpBromideData expdat, System.Action<CardInfo> callback)
        {
            callBackButton();
            onMoveItem_Start(this.gameObject);
            this.CallBack = callback;
            this.newCard = newcard;
            this.orgCard = card_bk;

            GetCardExp(expdat);
        }

	public void setActive(CardInfo newcard, CardInfo card_bk, System.Action<CardInfo> callback) {

		callBackButton();

		CallBack = callback;
		newCard = newcard;
		orgCard = card_bk;

		GameObject getexpObj = new GameObject("getExp");
		getexpObj.transform.parent = this.transform;
		getexpObj.transform.localPosition = Vector3.one;

		getexpObj.AddComponent<BromideGetCardExpList>().GetCardExpList(newCard.growth_type, GetCardExp);
	}

	private void Update()
	{
		checkEnd ();
	}

	private void GetCardExp(ExpBromideData expDat)
	{
		enchantExpModal.SetActive(true);
		enchantExpModal.GetComponent<EnchantController4_ExpModal>().setActive(expDat,newCard,orgCard, OnEnchantResultFinish);
	}

	private void OnEnchantResultFinish()
	{
		// Comparing the level of the new card with the saved copy shows whether the enhancement
		// raised its level.
		if (newCard.level != orgCard.level)
		{
			callDetail ();
		}
		else
		{
			close_modal ();
		}
	}

	void callDetail() {

		GameObject detailprefab = InstantiateObjects ("Prefabs/C_CommonItems/", "C3_BromideDetail", ObjectManager.Instance.MainAnchor);
		detailprefab.GetComponent<BromideDetailController> ().setActive (newCard, this.gameObject);
	}

	public void close_modal() {
		// The callback must run before Destroy, which removes this screen and the objects beneath
		// it.
		CallBack(newCard);
		Destroy(this.gameObject);
	}
}
