/*
 * Lets the user toggle card filter types and reports the chosen set through a callback. setActive
 * keeps the given list (an empty one if null), builds a table pairing each sprite with its other
 * state, marks the buttons already in the list, and shows the modal. A toggle click adds or
 * removes the button's type in the shared filterList and swaps its sprite. The confirm and clear
 * clicks hide the modal and hand the result to the callback, sending a one-element CLEAR list when
 * nothing is selected.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

// [概要]：フィルターModalクラス
// [説明]：BandモードのフィルターModalのクラス.

public class BromideFilterModal : BromideControllerList
{
    /// <summary>
    /// The four names form two pairs, square and normal: blue marks a selected type and black an
    /// unselected one.
    /// </summary>
    private const string BROMIDE_FILTER_TOGGLE_BUTTON_ON_SQUARE = "square_simple_blue";
    private const string BROMIDE_FILTER_TOGGLE_BUTTON_ON_NORMAL = "middle_simple_blue";
    private const string BROMIDE_FILTER_TOGGLE_BUTTON_OFF_SQUARE = "square_simple_black";
    private const string BROMIDE_FILTER_TOGGLE_BUTTON_OFF_NORMAL = "middle_simple_black";

    /// <summary>
    /// Keys are the four sprite names and each value is the opposite state. A name outside the four
    /// returns null.
    /// </summary>
    public Hashtable toggleButtonSprite;
    public List<CardFilterButton> buttonList;

    /// <summary>
    /// Receives the final list. While it is unset, toggle clicks change nothing and the confirm
    /// click only closes the modal.
    /// </summary>
    private Action<List<CARD_FILTER_TYPE>> onFilterButton;      //フィルターボタン

    /// <summary> [OnFilterButton]プロパティ </summary>
    public Action<List<CARD_FILTER_TYPE>> _onFilterButton
    {
        private get { return onFilterButton; }
        set
        {
            onFilterButton = value;
        }
    }

    /// <summary> [Update]処理 </summary>
    private void Update()
    {
        checkEnd();
    }

    /// <summary>
    /// [setActive]は初期化を行う
    /// </summary>
    /// <param name="filterList">フィルターリスト</param>
    public void setActive(List<CARD_FILTER_TYPE> filterList)
    {
        // The reference is kept, not copied, so every toggle edits the caller's own list.
        this.filterList = filterList;
        if (filterList == null)
        {
            this.filterList = new List<CARD_FILTER_TYPE>();
        }

        //ボタン画像情報
        toggleButtonSprite = new Hashtable();
        // Each pair is mapped both ways, so one lookup always gives the other state:
        // "square_simple_black" gives "square_simple_blue", and that gives "square_simple_black".
        toggleButtonSprite[BROMIDE_FILTER_TOGGLE_BUTTON_OFF_SQUARE] = BROMIDE_FILTER_TOGGLE_BUTTON_ON_SQUARE;
        toggleButtonSprite[BROMIDE_FILTER_TOGGLE_BUTTON_ON_SQUARE] = BROMIDE_FILTER_TOGGLE_BUTTON_OFF_SQUARE;

        toggleButtonSprite[BROMIDE_FILTER_TOGGLE_BUTTON_OFF_NORMAL] = BROMIDE_FILTER_TOGGLE_BUTTON_ON_NORMAL;
        toggleButtonSprite[BROMIDE_FILTER_TOGGLE_BUTTON_ON_NORMAL] = BROMIDE_FILTER_TOGGLE_BUTTON_OFF_NORMAL;

        // This must come after the table is filled, because changeToggleButtonSprite reads it.
        setToggleButton();

        onModal_Appear();
    }

    /// <summary>
    /// [OnAddFilterButton]はフィルターに対しての追加ボタンをクリックした際の求める処理を行う
    /// </summary>
    /// <param name="caller">呼び出し元</param>
    private void OnAddFilterButton(GameObject caller)
    {
        if (_onFilterButton == null)
        {
            return;
        }

        CardFilterButton filterButton = caller.GetComponent<CardFilterButton>();
        // The next sprite is read before the list changes. Both branches apply it, so the sprite
        // flips whichever way the type moves.
        string imagedata = (string)toggleButtonSprite[filterButton.background.spriteName.ToString()];      //次にくる画像情報格納

        //含んでいたら
        if (filterList.Contains(filterButton.filterType))
        {
            // Removing deselects the type and adding selects it. The sprite swap beside each keeps
            // the button in step.
            filterList.Remove(filterButton.filterType);
            filterButton.background.spriteName = imagedata;
        }
            //含んでいなかったら
        else
        {
            filterList.Add(filterButton.filterType);
            filterButton.background.spriteName = imagedata;
        }
    }

    /// <summary>
    /// [OnFilterButton]はフィルターをクリックした際の求める処理を行う
    /// </summary>
    /// <param name="caller">呼び出し元</param>
    private void OnFilterButton(GameObject caller)
    {
        // Hiding comes before the callback check, so the modal closes even when no callback is
        // set.
        onModal_Hide();
        if (_onFilterButton == null)
        {
            return;
        }

        CardFilterButton filterButton = caller.GetComponent<CardFilterButton>();

        //リストが0だった場合は変わる際にすべてを解除状態にする
        if (filterList.Count == 0)
        {
            // An empty selection is sent as an explicit CLEAR entry, never as an empty list.
            _onFilterButton(new List<CARD_FILTER_TYPE>() { CARD_FILTER_TYPE.CLEAR });
        }
        else
        {
            // The same list object this modal edited is passed on.
            _onFilterButton(this.filterList);
        }
    }

    /// <summary>
    /// [OnClearButton]はクリアボタンをクリックした際の求める処理を行う
    /// </summary>
    private void OnClearButton()
    {
        onModal_Hide();

        // The shared list is emptied in place, so the caller's list is cleared too.
        filterList.Clear();

        foreach (CardFilterButton button in buttonList)
        {
            // Mode 2 only turns blue sprites black. Buttons already black are left as they are.
            button.background.spriteName =  changeToggleButtonSprite(button.background.spriteName, 2);
        }

        // CLEAR is reported whatever was selected before.
        _onFilterButton(new List<CARD_FILTER_TYPE>() { CARD_FILTER_TYPE.CLEAR });
    }

    /// <summary>
    /// [OnCloseButton]はバツボタンをクリックした際の求める処理を行う
    /// </summary>
    private void OnCloseButton()
    {
        onModal_Hide();        
    }

    /// <summary>
    ///[setToggleButton]はトグルボタンに対し選択状態を画像で表示
    /// </summary>
    private void setToggleButton()
    {
        // Every button is checked against every selected type. Mode 1 only turns black sprites
        // blue, so a duplicate type in the list cannot flip a button back off.
        foreach (CardFilterButton button in buttonList)
        {
            foreach (CARD_FILTER_TYPE ftype in filterList)
            {
                if (button.filterType == ftype)
                {
                    button.background.spriteName = changeToggleButtonSprite(button.background.spriteName, 1);
                }
            }
        }
    }

    /// <summary>
    ///[changeToggleButtonSprite]はトグルボタンを切り替える
    /// </summary>
    /// <param name="in_spriteName">スプライトネーム</param>
    /// <param name="in_imperative">切り替えを指示</param>
    private string changeToggleButtonSprite(string in_spriteName, int in_imperative)
    {
        // Mode 0 always swaps, mode 1 forces on, and mode 2 forces off. Any other mode, or a name
        // already in the target state, returns the input. For example, ("middle_simple_black", 2)
        // returns "middle_simple_black".
        string outputSprite = in_spriteName;
        switch (in_imperative)
        {
            case 0:
                outputSprite = (string)toggleButtonSprite[in_spriteName];
                break;
            case 1:
                if (in_spriteName == BROMIDE_FILTER_TOGGLE_BUTTON_OFF_SQUARE || in_spriteName == BROMIDE_FILTER_TOGGLE_BUTTON_OFF_NORMAL)
                {
                    outputSprite = (string)toggleButtonSprite[in_spriteName];
                }
                break;
            case 2:
                if (in_spriteName == BROMIDE_FILTER_TOGGLE_BUTTON_ON_SQUARE || in_spriteName == BROMIDE_FILTER_TOGGLE_BUTTON_ON_NORMAL)
                {
                    outputSprite = (string)toggleButtonSprite[in_spriteName];
                }
                break;
            default:
                break;
        }

        return outputSprite;
    }
}
