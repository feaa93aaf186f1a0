/*
 * Shows the player's characters as icons that can be sorted and filtered by attribute. setActive
 * saves the panel's clip range and loads the icon atlas while a wait modal is shown. Once the
 * atlas arrives, the saved sort and filter are read from PlayerPrefs and the matching tab is
 * pressed. Tab and sort changes only store the ids and set remake_flg. Update rebuilds the icons
 * when the table has stopped moving, and each rebuild saves the ids back. Subclasses can replace
 * the character list, the single icon and the click handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class common_Controller_charaSelect : common_Controller
{
    private bool act_flg = true;
    public GameObject DragPanelObj;
    /// <summary>
    /// The table's y position from the previous frame, used to tell that it has stopped moving.
    /// </summary>
    private float pos_y_bk;
    /// <summary>
    /// Set by setSortID and onPushTabButton, and cleared once Update has rebuilt the icons.
    /// </summary>
    private bool remake_flg;

    /// <summary>
    /// sort_id holds a SORT_* value. filter_id is an attribute id, where 0 means all.
    /// </summary>
    private int sort_id, filter_id;

    public common_Controller_ElementTab tab_buttons;
    public Transform t_table;
    /// <summary>
    /// Captured in setActive and restored on every rebuild, so a new list does not inherit the old
    /// scroll clipping.
    /// </summary>
    protected Vector4 org_clip;


    public UIAtlas charaAtlas;

    private const int CHARA_ENCHANT = 2;
    private const int CHARA_EVOLV = 3;

    protected const int SORT_ID = 0;
    protected const int SORT_RARE = 1;
    protected const int SORT_LEVEL = 2;
    protected const int SORT_ATT = 3;
    protected const int SORT_DEF = 4;
    protected const int SORT_HP = 5;
    // Use this for initialization
    private void Start()
    {
    }

    /* キャラクタ付与 */
    public void Update()
    {
        checkEnd();

        if (remake_flg)
        {
            // The rebuild waits for two frames with the same y; while y changes, each frame only
            // records it. For example, y values of 40, 20, 20 rebuild on the third frame.
            if (pos_y_bk == t_table.position.y)
            {
                makeCharaIcons(sort_id, filter_id);
                remake_flg = false;
            }
            pos_y_bk = t_table.position.y;
        }
    }

    public void setActive()
    {
        // This must run before any rebuild, because makeCharaIcons restores this value.
        org_clip = DragPanelObj.GetComponent<UIPanel>().clipRange;

        getCharaAtlas();
    }

    /* キャラアトラスの取得. */
    private void getCharaAtlas()
    {
        // The wait modal created next is destroyed in setAssetsData once the atlas is loaded.
        getAssetsData(BandData.getCharaIconAsset(), 0.0f);

        InstantiateObjects("Prefabs/C_CommonItems/modal/", "ModalWaitTime", ObjectManager.Instance.MainAnchor);
        GameObject.Find("ModalWaitTime").GetComponent<message_Controller_Modal_Loading>().setText(string.Empty);
    }

    /* キャラアトラスの取得. */
    public override void setAssetsData(AssetBundle i_asset)
    {
        charaAtlas = i_asset.Load(BandData.getCharaIconAtlas()) as UIAtlas;
        if (GameObject.Find("ModalWaitTime") != null)
        {
            GameObject.Destroy(GameObject.Find("ModalWaitTime"));
        }

        execActive();
    }

    /* キャラアイコンの作成 */
    private void execActive()
    {
        // With nothing saved, the list uses ID sort and filter 0 (all).
        sort_id = PlayerPrefs.GetInt("CS_SORT", SORT_ID);
        filter_id = PlayerPrefs.GetInt("CS_FILT", 0);

        // Values 0 to 5 press All, Fire, Water, Wood, Light or Dark. A value outside that range
        // with tabs present presses nothing, so no rebuild is flagged. Without tabs, filter 0 is
        // always used.
        setFilterTab(filter_id);
    }

    private void setFilterTab(int i_filter_id)
    {
        if (tab_buttons != null)
        {
            switch (i_filter_id)
            {
                case 0:
                    tab_buttons.onPushAll();
                    break;
                case 1:
                    tab_buttons.onPushFire();
                    break;
                case 2:
                    tab_buttons.onPushWater();
                    break;
                case 3:
                    tab_buttons.onPushWood();
                    break;
                case 4:
                    tab_buttons.onPushLight();
                    break;
                case 5:
                    tab_buttons.onPushDark();
                    break;
            }
        }
        else
        {
            onPushTabButton(0);
        }
    }

    /* キャラアイコンの作成 */
    protected virtual void makeCharaIcons(int i_sort_id, int i_fillter)
    {
        sort_id = i_sort_id;
        filter_id = i_fillter;

        // Old icons are removed and the drag panel is reset, so the new list starts from the top.
        DestroyAllChildren(t_table);
        DragPanelObj.GetComponent<UIPanel>().clipRange = org_clip;
        DragPanelObj.transform.localPosition = Vector3.zero;
        CharaInfo[] charaList = getDispCharas(sort_id);
        for (int i = 0; i < charaList.Length; i++)
        {
            // With filter 0 every character passes; otherwise only characters whose zokusei_id
            // equals filter_id are shown.
            if (filter_id == 0 || charaList[i].zokusei_id == filter_id)
            {
                // i is the position in the full sorted array, not among the shown icons, so under
                // a filter the first/last test in makeCharaIcon refers to the unfiltered ends.
                makeCharaIcon(i, charaList.Length, charaList[i]);
            }
        }

        PlayerPrefs.SetInt("CS_SORT", sort_id);
        PlayerPrefs.SetInt("CS_FILT", filter_id);

        StartCoroutine("wait_reposition", t_table.gameObject);
    }

    /* キャラアイコンの作成 */
    public virtual void makeCharaIcon(int i, int max_num, CharaInfo i_chara)
    {
        InstantiateObjects("Prefabs/2_BandItems/", "Button_CharaIIcon_BandSel", t_table.gameObject);
        GameObject obj = t_table.FindChild("Button_CharaIIcon_BandSel").gameObject;
        obj.GetComponent<common_MakeCharaIcon>().setActive(i, i_chara, charaAtlas, gameObject);

        // Only the first and last entries of the sorted array get active_flg false.
        if (i == 0 || i >= max_num - 1)
        {
            obj.GetComponent<debug_CheckVisibleSprite>().active_flg = false;
        }
        else
        {
            obj.GetComponent<debug_CheckVisibleSprite>().active_flg = true;
        }
    }

    /* パーティ情報の作成 */
    public virtual CharaInfo[] getDispCharas(int i_sort_id)
    {
        //保持できる最大数がそこまでないのでListを使っている

        List<CharaInfo> charaList = new List<CharaInfo>();
        foreach (KeyValuePair<int, BandInfo> kvpair in BandData.bandList)
        {
            BandInfo bi = kvpair.Value;

            // Bands with open_idx 0 are skipped, so their characters never appear.
            if (bi.open_idx == 0)
            {
                continue;
            }

            foreach (KeyValuePair<int, CharaInfo> kvpair_chara in bi.charaList)
            {
                charaList.Add(kvpair_chara.Value);
            }
        }

        return getsort_charas(charaList.ToArray(), i_sort_id);
    }

    /* 方法を切り替えてキャラデータをソートする */
    public CharaInfo[] getsort_charas(CharaInfo[] i_charas, int i_sort_id)
    {
        // The ID sort is called with true and all the others with false. An unknown id returns the
        // input order.
        switch (i_sort_id)
        {
            case SORT_ID:
                return SortObjects.sortChara_ID(i_charas, true);
            case SORT_RARE:
                return SortObjects.sortChara_Rare(i_charas, false);
            case SORT_ATT:
                return SortObjects.sortChara_ATK(i_charas, false);
            case SORT_DEF:
                return SortObjects.sortChara_DEF(i_charas, false);
            case SORT_HP:
                return SortObjects.sortChara_HP(i_charas, false);
            case SORT_LEVEL:
                return SortObjects.sortChara_Level(i_charas, false);
            default:
                return i_charas;
        }
    }

    /* ソートモーダルのセットアクティブ */
    public void onPushSortButton()
    {
        InstantiateObjects("Prefabs/2_BandItems/", "SortModal", gameObject);
        gameObject.transform.FindChild("SortModal").GetComponent<band_Controller_SortModal>().setActive(sort_id, gameObject);
    }

    /* 第一引数に受け取った値で再描画 */
    public void setSortID(int i_sort_id)
    {
        // Nothing is drawn here; Update rebuilds once the table is still.
        remake_flg = true;
        sort_id = i_sort_id;
    }

    /* 第一引数に受け取ったタブで再描画 */
    public void onPushTabButton(int i_attr)
    {
        remake_flg = true;
        filter_id = i_attr;
    }

    /* キャラアイコンを押したとき */
    public virtual void onPushCharaIcon(CharaInfo i_chara)
    {
        //nothing
    }
}
