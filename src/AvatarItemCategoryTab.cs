/*
 * Builds and switches the category tabs of the avatar lists across two rows: a main row of
 * top-level categories and a sub row of a category's children. SelectCategory settles the chosen
 * category (or climbs a level on -1), picks and shows a row, and rebuilds that row's tabs from the
 * master category tree. Only categories that callbackIsDrawItem accepts get a tab, and one tab is
 * then marked active. Tab views are destroyed and reloaded from a prefab on each rebuild, and the
 * table is laid out over the next two frames, after which isReady is true and the edge arrows
 * match the scroll. Init must run first to wire the callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//アイテムのカテゴリータブコントローラー
public class AvatarItemCategoryTab : PrefabBehaviour {

	//メインカテゴリー関係
	[Header("--メインカテゴリー-------")]
	[SerializeField] AvatarItemCategoryGroup mainCategory;

	//サブカテゴリー関係
	[Header("--サブカテゴリー-------")]
	[SerializeField] AvatarItemCategoryGroup subCategory;
	/// <summary>
	/// Tab view used as the back button; its tap goes through OnReturnButton, which scrolls the row
	/// back to its start before passing the index on.
	/// </summary>
	[SerializeField] AvatarItemCategoryTabDataView returnButtonObj;


	//タブボタンを押した時の処理
	private Action<int> callbackOnTabButton;

	//タブ毎に絞り込みをするメソッドのコールバック
	private Func<AvatarEditDefine.FILTER_INDEX, bool, bool> callbackIsDrawItem;
	//タブビュー（毎回生成、削除する）
	private Dictionary<int, AvatarItemCategoryTabDataView> modalCategoryTabList = new Dictionary<int, AvatarItemCategoryTabDataView>();

    //現在選択中のカテゴリータブのインデックス
    public int selectCategoryTabIndex { get; private set; }

    //現在選択中のグループ
    public AvatarItemCategoryGroup selectTabGroup { get; private set; }

	//現在選択中のカテゴリーのデータ
    public MstAvatarItemCategoryData selectCategoryData { get; private set; }

	public bool isReady { get; protected set; }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="in_callbackOnTabButton"></param>
    /// <param name="in_callbackIsDrawItem"></param>
	public void Init(
        Action<int> in_callbackOnTabButton,
        Func<AvatarEditDefine.FILTER_INDEX, bool, bool> in_callbackIsDrawItem)
	{
        // Stays false until MyReposition2 has run, two frames after a rebuild of the tabs.
        isReady = false;
		callbackOnTabButton = in_callbackOnTabButton;
		callbackIsDrawItem = in_callbackIsDrawItem;
        // Both rows share one handler, which reads selectTabGroup, so the arrows always follow the
        // row currently shown.
        mainCategory.draggablePanel.onDragFinished = CallBackDragFinished;
        subCategory.draggablePanel.onDragFinished = CallBackDragFinished;
        returnButtonObj.SetCallBackOnTab(OnReturnButton);
	}


    /// <summary>
    /// リターンボタンが押された
    /// </summary>
    /// <param name="in_index"></param>
    private void OnReturnButton(int in_index)
    {
        // selectTabGroup is set by SelectCategory, so a category must have been selected before
        // the back button can be handled.
        selectTabGroup.categoryScrollBar.scrollValue = 0;

        callbackOnTabButton.Invoke(in_index);
    }

    #region カテゴリー更新

    /// <summary>
    /// カテゴリを選択する
    /// </summary>
    /// <param name="selectIndex"></param>
    public void SelectCategory(int selectIndex)
    {
        AvatarItemCategoryGroup groupCategory = null;

        //カテゴリー再計算
        if (selectIndex == -1)
        {
            //上の階層にもどる
            AvatarItemCategoryTabDataView tmpTabDataView = this.modalCategoryTabList.ContainsKey(this.selectCategoryTabIndex) ? this.modalCategoryTabList[this.selectCategoryTabIndex] : null;
            // When the current tab has no view, everything resets to the top level: a null
            // selection later picks the main row and the master's top-level categories.
            if (tmpTabDataView == null)
            {
                this.modalCategoryTabList.Clear();
                this.selectCategoryData = null;
            }
            else
            {
                MstAvatarItemCategoryData tmpData = tmpTabDataView.mstRoomCategoryData;
                // The active tab's data is a child shown in the row, and its parent is the
                // category whose children are shown, so the grandparent is the level above. If
                // that parent is top-level, the grandparent is null and the main row returns.
                this.selectCategoryData = tmpData.parent.parent;
            }
        }
        else if (this.modalCategoryTabList != null && this.modalCategoryTabList.ContainsKey(selectIndex))
        {
            // The tapped tab's category becomes the selection; an index with no tab leaves the
            // selection as it was.
            this.selectCategoryData = this.modalCategoryTabList[selectIndex].mstRoomCategoryData;
        }

        //選択中のグループを取得
        groupCategory = GetActiveCategoryType();
        //グループが被っていないか
        if (this.selectTabGroup != groupCategory)
        {
            //選択中のグループを更新
            this.selectTabGroup = groupCategory;

            //グループが違うのでセンタリングをリセットする
            this.selectTabGroup.categoryScrollBar.scrollValue = 0;
        }

        //タブグループの切り替え
        SwitchGroupTab();

        //タブの再生成
        ResetCategoryList(groupCategory);


        //タブの切り替え
        ChangeTab();

    }

    /// <summary>
    /// カテゴリー更新
    /// </summary>
    /// <param name="categoryItem"></param>
    public void ResetCategoryList(AvatarItemCategoryGroup categoryItem)
    {

        //カテゴリーを再度追加
        if (this.selectCategoryData == null)
        {
            // No selection: the tabs are the master's top-level categories.
            Dictionary<int, MstAvatarItemCategoryData> tmpData = AvatarEditDataCache.mst.category;
            CreateTab(tmpData);
            return;
        }

        // A leaf category (no sub) keeps the tabs already built; only ChangeTab then moves the
        // highlight.
        if (this.selectCategoryData.sub != null)
        {
            Dictionary<int, MstAvatarItemCategoryData> tmpData = this.selectCategoryData.sub;

            CreateTab(tmpData);
        }


    }

    #endregion


    #region タブView作成/破棄/切り替え

    /// <summary>
    /// カテゴリー一覧作成
    /// </summary>
    /// <param name="data"></param>
    void CreateTab(Dictionary<int, MstAvatarItemCategoryData> data)
    {

        //カテゴリー一覧を作成
        this.selectTabGroup.categoryTabParent.gameObject.SetActive(false);
        // Views of both rows are dropped; the parent stays hidden until MyReposition shows it,
        // after the new tabs are laid out.
        this.modalCategoryTabList.Clear();
        DeletParentObject();

        AvatarItemCategoryTabDataView prefabItem;
        List<int> keys = new List<int>(AvatarEditDataCache.mst.category.Keys);

        // Resets the remembered tab to an id taken from the master's first top-level category, so
        // the master must hold at least one category.
        this.selectCategoryTabIndex = AvatarEditDataCache.mst.category[keys[0]].GetCateGoryId(0);

        foreach (MstAvatarItemCategoryData categoryData in data.Values)
        {
            //特定タブは非表示にする
            if (!this.callbackIsDrawItem(categoryData.filter_index, selectTabGroup.mainFlag))
            {
                continue;
            }

            // Filtered categories get no view, so modalCategoryTabList holds only shown tabs,
            // keyed by category_id.
            prefabItem = PrefabBehaviour.Load<AvatarItemCategoryTabDataView>("Prefabs/AvatarEdit/AvatarEditCategoryTab", selectTabGroup.categoryTabParent);
            prefabItem.SetActive(categoryData, callbackOnTabButton);

            this.modalCategoryTabList.Add(categoryData.category_id, prefabItem);
        }

        // 1フレーム待ってから実行する
        WaitFramePoint(1, MyReposition);
    }

    void MyReposition()
    {
        UITable uitable = this.selectTabGroup.categoryTabParent.GetComponent<UITable>();
        this.selectTabGroup.categoryTabParent.gameObject.SetActive(true);
        uitable.Reposition();

        // The panel is reset one frame after the table's layout, so it measures the new tab
        // positions.
        WaitFramePoint(1, MyReposition2);
    }

    void MyReposition2()
    {
        this.selectTabGroup.draggablePanel.ResetPosition();
        // Arrows are recalculated for the new content before the row is reported ready.
        CallBackDragFinished();
        this.isReady = true;
    }


	/// <summary>
	/// タブを変更する
	/// </summary>
	void ChangeTab()
	{
        int selectTabId = 0;

		// The previous tab loses its highlight only if it survived the rebuild.
		if (this.modalCategoryTabList.ContainsKey(this.selectCategoryTabIndex))
        {
			//現在選択されているタブを非アクティブへ変更
			this.modalCategoryTabList[this.selectCategoryTabIndex].ChangeActive(false);	
		}

        //カテゴリータブのインデックス取得
        if (this.selectCategoryData == null)
        {
            //最初にタブを上げる
            List<int> keys = new List<int>(this.modalCategoryTabList.Keys);
            // No selection: the first shown tab, so at least one tab must pass the filter.
            selectTabId = this.modalCategoryTabList[keys[0]].mstRoomCategoryData.category_id;
        }
        else if (this.selectCategoryData.sub == null)
        {
            //先頭のタブを起動
            selectTabId = this.selectCategoryData.category_id;
        }
        else
        {
            //一つ下のタブを起動
            List<int> keys = new List<int>(this.selectCategoryData.sub.Keys);

            // A category with children: its first child; a leaf category: itself.
            selectTabId = this.selectCategoryData.sub[keys[0]].category_id;
        }
       
        // If the chosen id was filtered out, no tab is activated and the selection is unchanged.
        if (this.modalCategoryTabList.ContainsKey(selectTabId))
        {
                //アクティブになる新規タブを判定
                this.modalCategoryTabList[selectTabId].ChangeActive(true);

                this.selectCategoryTabIndex = selectTabId;

                // The selection becomes the active tab's own data, which a later -1 climbs from.
                this.selectCategoryData = this.modalCategoryTabList[selectTabId].mstRoomCategoryData;

                
        }


	}

    #endregion

    #region グループ判定

    /// <summary>
    /// 現在アクティブになっているカテゴリータブのタイプを取得
    /// </summary>
    /// <returns></returns>
    public AvatarItemCategoryGroup GetActiveCategoryType()
    {

        AvatarItemCategoryGroup tmpCategoryGroup;

        // A category with children shows them in the sub row; a leaf stays in the row its mainFlag
        // names. Example: selecting a leaf with mainFlag false returns subCategory.
        if (this.selectCategoryData == null)
        {
            //指定カテゴリーが無ければメインカテゴリで確定
            tmpCategoryGroup = mainCategory;
        }else if (this.selectCategoryData.sub != null)
        {
            //下層カテゴリーが存在していたらサブカテゴリに
            tmpCategoryGroup = subCategory;
        }
        else if (this.selectCategoryData.mainFlag)
        {
            //下層カテゴリーがなくメインフラグが立っていたらメイン判定
            tmpCategoryGroup = mainCategory;
        }
        else
        {
            //どれにも当てはまらない場合サブ
            tmpCategoryGroup = subCategory;
        }

        return tmpCategoryGroup;

    }

    /// <summary>
    /// メインかサブカテゴリーを表示
    /// </summary>
    public void SwitchGroupTab()
    {
        // Exactly one row is visible at a time, chosen by the current group's mainFlag.
        if (this.selectTabGroup.mainFlag == true)
        {
            mainCategory.category.SetActive(true);
            subCategory.category.SetActive(false);
        }
        else
        {
            mainCategory.category.SetActive(false);
            subCategory.category.SetActive(true);
        }
    }


    /// <summary>
    /// ObjectがGrid配下に動的に生成するため,ParentObjectを削除したときは削除しないといけない
    /// </summary>
    public void DeletParentObject()
    {
        // Tabs are created under these parents at run time, so they are destroyed here before each
        // reload.
        foreach (Transform child in mainCategory.categoryTabParent)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }

        foreach (Transform child in subCategory.categoryTabParent)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    #endregion

    /// <summary>
	/// ドラッグ終了時の処理
	/// </summary>
	private void CallBackDragFinished()
	{

        // Arrows show only when the row can scroll sideways: left hidden at scrollValue 0 (start),
        // right hidden at 1 (end), both shown in between.
        if (this.selectTabGroup.draggablePanel.shouldMoveHorizontally)
		{
            if (this.selectTabGroup.categoryScrollBar.scrollValue == 0)
			{
                this.selectTabGroup.arrowLeft.SetActive(false);
			}
			else
			{
                this.selectTabGroup.arrowLeft.SetActive(true);
			}

            if (this.selectTabGroup.categoryScrollBar.scrollValue == 1)
			{
                this.selectTabGroup.arrowRight.SetActive(false);
			}
			else
			{
                this.selectTabGroup.arrowRight.SetActive(true);
			}
		}
		else
		{
            this.selectTabGroup.arrowLeft.SetActive(false);
            this.selectTabGroup.arrowRight.SetActive(false);


		}
	}



	#region 取得

	/// <summary>
	/// CategoryTabObjを取得
	/// </summary>
	/// <returns></returns>

	public Dictionary<int, AvatarItemCategoryTabDataView> GetCategoryTab()
	{
		// The live dictionary, whose contents are replaced on every rebuild.
		return this.modalCategoryTabList;
	}


    /// <summary>
    /// UIDraggablePanel取得
    /// </summary>
    /// <returns></returns>
    public UIDraggablePanel GetDraggabelePanel()
    {
        // Always the main row's panel, whichever row is shown.
        return this.mainCategory.draggablePanel;
    }

	#endregion
}
