/*
 * Drives one category tab. SetActive stores the category and tap callback and arms the tab.
 * ChangeActive then picks the sprite and highlight for a main or sub tab. A tap reports the
 * category id to the callback, or -1 for return.
 */
using System;
using UnityEngine;

//着せ替えカテゴリータブデータ
public class AvatarItemCategoryTabDataView : PrefabBehaviour {


	[SerializeField] UISprite img;
    [SerializeField] GameObject objSubCursor;

    private Action<int> callbackOnTab;

    //ボタン用スイッチ
    private bool switchButton;

    public MstAvatarItemCategoryData mstRoomCategoryData { get; protected set; }



    /// <summary>
    /// パラメータセット
    /// </summary>
    /// <param name="in_value"></param>
    /// <param name="in_callback"></param>
    public void SetActive(MstAvatarItemCategoryData in_value,Action<int> in_callback)
	{ 
        this.callbackOnTab = in_callback;

        this.mstRoomCategoryData = in_value;

        this.switchButton = true;
		
        ChangeActive(false);

	}

    public void SetCallBackOnTab(Action<int> in_callback)
    {
        this.callbackOnTab = in_callback;
    }

    public void SetCategoryData(MstAvatarItemCategoryData in_value)
    {
        this.mstRoomCategoryData = in_value;
    }


    /// <summary>
    /// 切り替え
    /// </summary>
    /// <param name="in_activeTab"></param>
    public void ChangeActive(bool in_activeTab)
    {
        // Highlight changes are ignored until SetActive has armed the tab.
        if (!this.switchButton)
        {
            return;
        }

        string imgName = string.Empty;

        if (this.mstRoomCategoryData.mainFlag)
        {
            // The sprite name is a prefix plus the category id, e.g. category 3 gives "main_3". A
            // main tab shows its state by tint: white when active and grey (150,150,150) when not.
            imgName = "main_" + this.mstRoomCategoryData.category_id;
            //メインタブ

            if (in_activeTab)
            {
                this.img.color = UtilEngine.ConvertColor(255, 255, 255);
            }
            else
            {
                this.img.color = UtilEngine.ConvertColor(150, 150, 150);
            }
        }
        else
        {
            //サブタブ
            imgName = "sub_" + this.mstRoomCategoryData.category_id;

            if (in_activeTab)
            {
                this.objSubCursor.SetActive(true);
            }
            else
            {
                this.objSubCursor.SetActive(false);
            }

        }

        this.img.spriteName = imgName;

        // Resizes the sprite to the native size of the newly chosen image.
        this.img.MakePixelPerfect();

    }

    //ボタン押下時の処理
    void OnReturn()
    {
        // Reports -1 in place of a category id.
        callbackOnTab.Invoke(-1);
    }

    /// <summary>
    /// タブボタンを押したときの処理
    /// </summary>
    public void OnTabBtn()
	{
		callbackOnTab.Invoke(this.mstRoomCategoryData.category_id);
	}
}
