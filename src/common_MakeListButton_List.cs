/*
 * One item button in a material list. setActive records its number, sequence, check style and
 * owner, renames the object, hides CheckIcon and clears the count label. In bulk style, a press
 * either warns that the item is unusable or tells the owner's common_Controller_ItemSelect to
 * select or release it. Any other style opens an item detail modal. select_number 99 means no
 * slot, and setCheckActive and setCheckUnActive keep that value and the check icon in step.
 */
using UnityEngine;

public class common_MakeListButton_List : common_MakeItemIcon
{
    public int mynum, myseq;
    private bool activeFlg;
    public int target;
    private bool checkFlg;

    private const int CNST_SEL_IKKATU = 1, CNST_SEL_ONE = 2;
    /// <summary>
    /// 99 means unselected; in that case the detail modal is opened with decide set to false.
    /// </summary>
    public int select_number = 99;
    public GameObject o_chk_icon;
    private GameObject called_obj;
    private int checkStyle;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        checkCallDetail();
    }

    public void setActive(bool i_flg, int i_num, int i_seq, int i_checkStyle, ItemInfo i_item, GameObject obj)
    {
        setActive(i_flg, i_num, i_seq, i_checkStyle, i_item, true, obj);
    }

    public void setActive(bool i_flg, int i_num, int i_seq, int i_checkStyle, ItemInfo i_item, bool i_disp_flg, GameObject obj)
    {
        activeFlg = true;
        dispFlg = i_disp_flg;
        mynum = i_num;
        myseq = i_seq;
        called_obj = obj;
        checkStyle = i_checkStyle;
        base.setActive(i_num, i_item);

        // mynum 7 gives "button_sozaiList0007". PadLeft never truncates, so 12345 stays
        // "button_sozaiList12345".
        name = "button_sozaiList" + mynum.ToString().PadLeft(4, '0');

        transform.FindChild("CheckIcon").gameObject.SetActive(false);
        transform.FindChild("label_cnt").GetComponent<UILabel>().text = string.Empty;

        checkFlg = i_flg;

        if (o_chk_icon != null)
        {
            o_chk_icon.SetActive(checkFlg);
        }
    }

    public void setCheckStyle(int i_check)
    {
        checkStyle = i_check;
    }

    public void onPushButton()
    {
        bool dispAlert = true;

        if (checkStyle == CNST_SEL_IKKATU)
        {
            if (dispFlg == false)
            {
                // An item with dispFlg false gets a popup saying it is evolution-only and cannot
                // be used for enhancement.
                popOKWindow("進化専用アイテムなので、強化に使用出来ません。");
            }
            else if (activeFlg == dispAlert && !(det_flg))
            {

                // An unchecked item is selected into select_number. A checked item is released by
                // its item id.
                if (!checkFlg)
                {
                    called_obj.GetComponent<common_Controller_ItemSelect>().onPushSozaiItem(select_number, myseq, myItem, name);
                }
                else
                {
                    called_obj.GetComponent<common_Controller_ItemSelect>().onPushSozaiItem_Kaijo(myItem.id, myseq, name);
                }
            }
        }
        else
        {
            bool decideFlg = true;
            if (select_number == 99)
            {
                decideFlg = false;
            }
            // A press is ignored while a modal named C7_Modal_ItemDetail already exists, so only
            // one opens at a time.
            if (GameObject.Find("C7_Modal_ItemDetail") == null)
            {
                InstantiateObjects("Prefabs/C_CommonItems/", "C7_Modal_ItemDetail", GameObject.Find("Anchor"));
                GameObject.Find("C7_Modal_ItemDetail").GetComponent<common_Controller_ItemModal>().setActive_select(myItem, decideFlg, gameObject);
            }
        }
    }

    public virtual void close_ItemDecide()
    {
        // Unlike onPushButton, this reports to a band_Controller_enchantMatList component on the
        // owner.
        called_obj.GetComponent<band_Controller_enchantMatList>().onPushSozaiItem(select_number, myseq, myItem, name);
    }

    public void setCheckActive(int i_num)
    {
        // select_number and checkFlg change together; setCheckUnActive undoes both.
        select_number = i_num;
        checkFlg = true;
        if (o_chk_icon != null)
        {
            o_chk_icon.SetActive(checkFlg);
        }
    }

    public void setCheckUnActive()
    {
        select_number = 99;
        checkFlg = false;
        if (o_chk_icon != null)
        {
            o_chk_icon.SetActive(checkFlg);
        }
    }
}
