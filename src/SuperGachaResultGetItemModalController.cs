/*
 * Shows the bonus items from a gacha result in a modal. Init binds the Android back key to
 * OnClose, shows the modal, spawns one unit per item under the grid and lays them out. Closing
 * runs the caller's callback, then hides the modal.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SuperGachaResultGetItemModalController : common_Controller
{
    public static readonly string PREFAB_SUPER_GACHA_RESULT_GET_ITEM_MODAL = "SuperGachaResultGetItemModal";

    [SerializeField] UIGrid grid;

    Action callback;

    public void Init(List<SuperGachaResultGetItemData> getItemList, Action callback)
    {
        this.callback = callback;

        this.androidCallback = OnClose;

        this.onModal_Appear(false);

        for (var i = 0; i < getItemList.Count; i++)
        {
            var getItem = getItemList[i];

            var obj = InstantiateObjects("Prefabs/3_GachaItems/Renewal/SuperGacha/", SuperGachaResultGetItemUnit.PREFAB_SUPER_GACHA_RESULT_GET_ITEM_UNIT, grid.gameObject);

            // Appends the index so every spawned unit has a distinct name.
            obj.name += i.ToString();

            var unit = obj.GetComponent<SuperGachaResultGetItemUnit>();

            unit.Init(getItem);
        }

        // Runs after all units exist, so the grid positions every one of them.
        grid.Reposition();
    }

    void Update()
    {
        checkEnd();
    }

    void OnClose()
    {
        if (callback != null)
        {
            callback();
        }

        onModal_Hide();
    }
}
