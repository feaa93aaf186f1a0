/*
 * Offers sort choices and a way into the filter modal. A sort click hides the modal and passes the
 * clicked button's sort type to the sort callback. A filter click hides this modal and creates the
 * filter modal beside it. It then hands over the current filter list and this modal's filter
 * callback, so the filter result goes straight to whoever set that callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// [概要]：ソートModalクラス
// [説明]：BandモードのソートModalのクラス.

public class BromideSortModal : BromideControllerList
{
    public UISprite sortButtonBackground;

    /// <summary>
    /// PREFAB_FILTER_NAME is loaded from "Prefabs/2_BromideItems/" when the filter button is
    /// pressed.
    /// </summary>
    public static readonly string PREFAB_NAME = "BromideSortModal";
    public static readonly string PREFAB_FILTER_NAME = "BromideFilterModal";

    private Action<CARD_SORT_TYPE> onSortButton;                //ソートボタン
    private Action<List<CARD_FILTER_TYPE>> onFilterButton;      //フィルターボタン

    /// <summary> [onSortButton]プロパティ </summary>
    public Action<CARD_SORT_TYPE> _onSortButton
    {
        private get { return onSortButton; }
        set {
            onSortButton = value;
        }
    }
    /// <summary> [OnFilterButton]プロパティ </summary>
    public Action<List<CARD_FILTER_TYPE>> _onFilterButton
    {
        private get { return onFilterButton; }
        set { 
            onFilterButton = value;
        }
    }  

    /// <summary> [Update]処理 </summary>
    private void Update()
    {
        checkEnd();
    }

    /// <summary>
    /// [setActive]はフィルター追加データ無しの初期化を行う
    /// </summary>
    public void setActive()
    {
        // An empty list leaves the sort button on its default sprite.
        setActive(new List<CARD_FILTER_TYPE>());
    }

    /// <summary>
    /// [setActive]はフィルター追加データ有りの初期化を行う。またフィルター解除時は解除しているボタンを光らせる。
    /// </summary>
    /// <param name="filterList">フィルターリスト</param>
    public void setActive(List<CARD_FILTER_TYPE> filterList)
    {
        this.filterList = filterList;
        // A non-empty list means a filter is in effect, so the button gets the highlight sprite.
        // Nothing here sets it back.
        if (filterList.Count != 0)
        {
            sortButtonBackground.spriteName = "botton_ao 1";
        }
        onModal_Appear();
    }

    /// <summary>
    /// [OnSortButton]はソートボタンをクリックした際の求める処理を行う
    /// </summary>
    /// <param name="caller">呼び出し元</param>
    private void OnSortButton(GameObject caller)
    {
        onModal_Hide();        

        if (_onSortButton != null)
        {
            CardSortButton sortButton= caller.GetComponent<CardSortButton>();
            _onSortButton(sortButton.sortType);
        }
    }

    /// <summary>
    /// [OnFilterButton]はフィルターをクリックした際の求める処理を行う
    /// </summary>
    private void OnFilterButton()
    {
        onModal_Hide();

        // The new modal is placed under this modal's parent, so it survives this modal being
        // hidden.
        GameObject prefab = InstantiateObjects("Prefabs/2_BromideItems/", PREFAB_FILTER_NAME, transform.parent.gameObject);
        BromideFilterModal fc = prefab.GetComponent<BromideFilterModal>();

        // setActive here does not read the callback, so assigning the callback afterwards works.
        fc.setActive(filterList);
        // The callback is forwarded unchanged, so this modal never sees the filter result.
        fc._onFilterButton = _onFilterButton;
    }

    /// <summary>
    /// [OnCloseButton]はバツボタンをクリックした際の求める処理を行う
    /// </summary>
    private void OnCloseButton()
    {
        onModal_Hide();
    }
}
