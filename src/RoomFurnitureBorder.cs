/*
 * Handles a piece of furniture that stands on the seam between floor and wall, so it takes up
 * floor grids and wall grids at once. Alignment sets the active floor grid and refreshes rect and
 * wallRect. It flips direction until the item sits against a back edge, pulls it back inside the
 * floor, then sets the image, height and screen position. LinkToGrid registers the item with the
 * floor manager and with every wall grid under wallRect. OnUpdateGrid judges placement against
 * both kinds of grid. Colliders are requested asynchronously, and only the one matching the
 * current direction is enabled once isPrepared is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomFurnitureBorder : RoomFurnitureFloorBase {
    //! 壁関連情報.
    public RoomRect wallRect;

    /// <summary>
    /// Always false here, though CreateRelation in this class never reads it and still builds a
    /// relation tree (unlike RoomFurnitureFloor).
    /// </summary>
    public override bool isEnabledRelation {
        get { return false; }
    }

    //! 初期化.
    public override void Prepare(RoomContext in_context) {
        base.Prepare(in_context);

        // Alignment must run before LinkToGrid so rect and wallRect describe the saved position
        // when the wall grids are looked up.
        int z = itemData.z;
        int x = itemData.x;
        RoomGridBase grid = context.gridFloorManager.GetGrid(z, x);
        Alignment(grid);
        LinkToGrid(true);
    }

    //! 生成.
    public override void Create() {
        string itemId = itemData.item_id.ToString();
        // Index 0 holds the "lf_" sprite and index 1 the "rf_" sprite; ChangeImage, ChangeCollider
        // and the collider order all depend on this pairing.
        rendererList[0].sprite = RoomAssetBundleCache.instance.LoadSprite(itemId, "lf_" + itemId);
        rendererList[1].sprite = RoomAssetBundleCache.instance.LoadSprite(itemId, "rf_" + itemId);

        // 入力用モジュール.
        RoomFurnitureInputModule input = gameObject.AddComponent<RoomFurnitureInputModule>();
        input.Prepare(context, this);
        inputModuleList.Add(input);

        // the shape of the item.
        foreach (SpriteRenderer renderer in rendererList) {
            // Results come back through the generator's coroutine at least one frame later, after
            // isPrepared is set below, so ChangeCollider runs for each collider as it arrives.
            RoomFurnitureCreateCollider.instance.Generate(itemData.item_id, renderer, (result) => {
                colliderList.Add(result);
                ChangeCollider();
            });
        }

        // Runs again now that sprites exist, because PlacementImage reads the sprite's pivot
        // offset.
        Alignment(activeGrid);
        isPrepared = true;
        StartCoroutine(Prepared());
    }

    //! GameObject名の調整.
    public override void SetGameObjectName() {
        // Adding user_room_item_id keeps two placed copies of the same item distinguishable.
        name = "Border_" + itemData.item_id + "_" + itemData.user_room_item_id;
    }

    //! グリッド領域の更新.
    public override void UpdateRect() {
        // wallRect is derived from rect, so it must be rebuilt after the base has recomputed rect.
        base.UpdateRect();
        UpdateWallRect();
    }

    //! グリッドに配置情報を反映.
    /*!
        \param in_isAttach 追加/削除
    */
    public override void LinkToGrid(bool in_isAttach) {
        // Looks up wall grids from the current wallRect, so detaching works only while wallRect
        // still matches the position that was attached.
        List<RoomGridWall> wallGridList = context.gridWallManager.DeploymentToWall(wallRect);

        // リレーションは床で管理.
        if (in_isAttach) {
            context.gridFloorManager.AttachToFloor(this);
            foreach (RoomGridWall item in wallGridList) {
                item.AttachContent(this);
            }
        } else {
            context.gridFloorManager.DetachToFloor(this);
            foreach (RoomGridWall item in wallGridList) {
                item.DetachContent(this);
            }
        }
    }

    //! rectで指定した領域のグリッド群をtempGridListに取得します.
    /*!
        \param in_isForDrawing 描画用の領域を使うか
        \return 共有ロジックとして扱うので借用ポインタを返します.
    */
    public override List<RoomGridBase> GetGridsFromRect(bool in_isForDrawing) {
        // tempGridList is shared and cleared on every call; a caller must finish with the returned
        // list before calling again.
        tempGridList.Clear();
        RoomRect inRect = in_isForDrawing ? drawRect : rect;
        List<RoomGridFloor> floorGridList = context.gridFloorManager.DeploymentToFloor(inRect);
        foreach (RoomGridBase item in floorGridList) {
            tempGridList.Add(item);
        }

        // Wall grids always come from wallRect, whether or not the drawing area was requested.
        List<RoomGridWall> wallGridList = context.gridWallManager.DeploymentToWall(wallRect);
        foreach (RoomGridBase item in wallGridList) {
            tempGridList.Add(item);
        }
        return tempGridList;
    }

    //! 座標から最も近いグリッドに対して家具の位置を更新.
    public override void Alignment(Vector2 in_pos, bool in_isIgnoreOutside) {
        // Both a nearby border floor grid and a nearby wall grid are required; if either is
        // missing the item keeps its current place.
        RoomGridFloor floorGrid = context.gridFloorManager.GetNearGridOfBorder(in_pos, in_isIgnoreOutside);
        RoomGridWall wallGrid = context.gridWallManager.GetNearGrid(in_pos, in_isIgnoreOutside);
        if (floorGrid == null || wallGrid == null) {
            return; // タッチした場所が壁と床の境目から離れすぎていた.
        }
        // Realigns only when the floor cell or the wall row changes; taking cell.y from the wall
        // grid is how dragging changes the height.
        if (!ReferenceEquals(floorGrid, activeGrid) || cell.y != wallGrid.cell.y) {
            cell.y = wallGrid.cell.y;
            Alignment(floorGrid);
        }
    }

    //! 指定したグリッドに対して家具の位置を更新.
    public override void Alignment(RoomGridBase in_grid) {
        if (in_grid == null) {
            return;
        }
        var floorManager = context.gridFloorManager;
        // Order matters: UpdateRect needs the new grid, CheckDirection may flip direction and
        // re-snap cell and rect, and the range check must see that final rect.
        SetActiveGrid(in_grid);
        UpdateRect();
        CheckDirection();
        if (IsGridOutRange(rect)) {
            SetActiveGrid(floorManager.AdjustFloorByRect(activeGrid, rect));
            UpdateRect();
        }
        // SetHeight clamps cell.y before PlacementImage uses it for the vertical offset.
        ChangeImage();
        SetHeight();
        PlacementImage();

        if (isPrepared || isStateEntry) {
            context.contentChaser.SetTarget(this);
        }

        // While moving, related items are realigned in post-order. Then both floor and wall
        // managers commit, since this item occupies both.
        if (isMoving) {
            if (relationTree != null) {
                relationTree.PostOrder(item => {
                    item.OnRelationAlignment(this);
                });
            }
            context.gridFloorManager.Commit();
            context.gridWallManager.Commit();
        }
    }

    //！コンテンツの裏表表示切替.
    public override void ChangeImage() {
        // Direction 0 shows the "lf_" sprite; any other value shows "rf_".
        rendererList[0].enabled = (direction == 0) ? true : false;
        rendererList[1].enabled = (direction == 0) ? false : true;
    }

    //! 画像の位置調整.
    public override void PlacementImage() {
        var entityRect = entity.rect;
        // top is the rect.top row at the left column; left and right are the rect.bottom row at
        // the left and right columns.
        RoomGridFloor top = context.gridFloorManager.GetGrid(entityRect.top, entityRect.left);
        RoomGridFloor left = context.gridFloorManager.GetGrid(entityRect.bottom, entityRect.left);
        RoomGridFloor right = context.gridFloorManager.GetGrid(entityRect.bottom, entityRect.right);
        var pivotOffset = RoomUtility.GetPivotOffset(rendererList[0].sprite, context.pivot.bottom);
        // x is centred between top's left edge and right's right edge. y rests on the lower of the
        // two bottom corners, plus cell.y times the grid height (cell.y 2 with a height of 30 adds
        // 60).
        float y = Mathf.Min(left.GetBottom().y, right.GetBottom().y);

        Vector3 pos = transform.localPosition;
        pos.x = (top.GetLeft().x + right.GetRight().x) * 0.5f;
        pos.y = pivotOffset.y + y + entity.cell.y * context.gridUnit.height;
        transform.localPosition = pos;
    }

    //! 高さの調整.
    protected override void SetHeight() {
        // Keeps the whole height inside the room: with room height 10 and size.height 3, cell.y is
        // limited to 0..7.
        cell.y = Mathf.Clamp(cell.y, 0, context.roomSize.height - size.height);
        context.gridFloorManager.SetHeight(cell.y);
    }

    //! あたり判定の有効/無効を切り替える.
    public override void SetRaycastTarget(bool in_isEnable) {
        if (in_isEnable) {
            // Enabling goes through ChangeCollider so that only the collider for the current
            // direction turns on.
            ChangeCollider();
        } else {
            base.SetRaycastTarget(in_isEnable);
        }
    }

    //! 移動時のメニュー項目を取得する.
    protected override List<RoomContentMenuItem> GetMoveMenuItems() {
        // The Android back button is pointed at the same handler as the cancel item.
        ObjectManager.androidBackButtonHandler.SetCallbackFuncButtonPageAndroidOS(OnMoveMenuCancel);
        var items = new List<RoomContentMenuItem>();
        items.Add(new RoomContentMenuItem(MENU_CANCEL, 10, "MenuCancell", OnMoveMenuCancel));
        items.Add(new RoomContentMenuItem(MENU_INSTALLATION, 20, "MenuInstallation", OnMoveMenuConfirm));
        return items;
    }

    //! 配置時のメニュー項目を取得する.
    protected override List<RoomContentMenuItem> GetEntryMenuItems() {
        // The back button cancels the entry, like the cancel item.
        ObjectManager.androidBackButtonHandler.SetCallbackFuncButtonPageAndroidOS(OnEntryCancel);
        var items = new List<RoomContentMenuItem>();
        items.Add(new RoomContentMenuItem(MENU_CANCEL, 10, "MenuCancell", OnEntryCancel));
        items.Add(new RoomContentMenuItem(MENU_INSTALLATION, 20, "MenuInstallation", OnEntryConfirm));
        return items;
    }

    //! 壁に対応する領域の更新.
    private void UpdateWallRect() {
        // Wall columns continue past the floor's right edge, so the two directions map onto
        // different ranges of wall x.
        int lastFloorZ = context.roomSize.depth - 1;    // 床の最奥は奥行き-1.
        int lastFloorX = context.roomSize.width - 1;    // 床の最右は幅-1.
        int lastWallX = context.wallWidth - 1;
        wallRect = rect;
        if (direction == 0) {
            // 右奥/右方向.
            wallRect.right = Mathf.Min(wallRect.right, lastFloorX);
            wallRect.left = wallRect.right - size.width + 1;
            if (rect.right >= lastFloorX) {
                wallRect.right += size.depth;   // Border自身の奥行き分、壁のグリッドが右方向にはみ出す.
            }
        } else {
            // 左奥/左方向.
            wallRect.left = Mathf.Max(lastFloorX + lastFloorZ - rect.top + 1, lastFloorX + 1);
            wallRect.right = Mathf.Min(wallRect.left + size.width - 1, lastWallX);
            if (rect.top >= lastFloorZ) {
                wallRect.left -= size.depth;    // Border自身の奥行き分、壁のグリッドが左方向にはみ出す.
            }
        }
        int lastWallY = context.roomSize.height - 1;
        // Rows run downward from the top row. topHeight 4 with size.height 3 gives wall rows 1..3.
        wallRect.top = Mathf.Clamp(topHeight - 1, 0, lastWallY); // topは天井なので-1がいるよ.
        wallRect.bottom = wallRect.top - size.height + 1;
    }

    //! 表から見た時はleftで裏から見た時はrightのあたり判定を有効にする.
    private void ChangeCollider() {
        // The count checks are needed because the two colliders arrive one at a time, so either
        // may be missing yet.
        if (!isPrepared) {
            return; // 生成を待たずに移動状態にされた場合の例外対策.
        }
        if (colliderList.Count > 0) colliderList[0].enabled = (direction == 0);
        if (colliderList.Count > 1) colliderList[1].enabled = !(direction == 0);
    }

    //! 向きを編集する.
    private void CheckDirection() {
        // A border must touch a back edge. Direction 0 needs rect.top at the deepest row, the
        // other direction needs rect.right at the rightmost column; otherwise direction flips and
        // the cell is snapped to that edge.
        bool dirtyDirection = false;
        int lastFloorZ = context.roomSize.depth - 1;    // 床の最奥は奥行き-1.
        int lastFloorX = context.roomSize.width - 1;    // 床の最右は幅-1.
        if (direction == 0) {
            dirtyDirection |= (rect.top < lastFloorZ);
        } else {
            dirtyDirection |= (rect.right < lastFloorX);
        }

        if (dirtyDirection) {
            // 表裏を設定。
            SetDirection((direction == 0) ? 1 : 0);

            // 向きに合わせてセルを端に寄せて矩形情報を上書き.
            if (direction == 0) {
                cell.z = lastFloorZ;
            } else {
                cell.x = lastFloorX;
            }
            UpdateRect();
        }
    }

    //! 連結ツリーの生成.
    protected override void CreateRelation() {
        // A tree that has relations is built once. Its computed height replaces size.height, which
        // then drives SetHeight's clamp and wallRect's bottom row.
        if (isStartedRelation || isStateEntry) {
            return;
        }

        var root = new RoomFurnitureRelationNode(this);
        context.gridFloorManager.CreateRelationTree(ref root);
        relationTree = root;

        if (relationTree.isRelation) {
            isStartedRelation = true;
            size.height = RoomUtility.CalculateRelationHeight(relationTree);
        }
    }

    //! グリッド更新OnUpdate共有.
    private void OnUpdateGrid(ref bool ref_isStay, ref List<RoomGridBase> ref_gridList) {
        // Placement is valid only if the floor gives a non-negative minimum height, cell.y reaches
        // it, and every wall grid under wallRect is empty.
        int minPlacementHeight = context.gridFloorManager.GetProperHeight(this);
        bool isStay = (minPlacementHeight >= 0 && cell.y >= minPlacementHeight);
        List<RoomGridBase> gridList = GetGridsFromRect(true);
        foreach (RoomGridBase grid in gridList) {
            if (grid is RoomGridWall) {
                isStay &= grid.IsEmpty();
            }
        }

        // メニュー項目の反映.
        if (isMoving && menu != null) {
            menu.SetEnableItem(MENU_INSTALLATION, isStay); // 「設置」.
            isStay &= (!context.furnitureManager.IsItemPlacementLimit(this));
        }

        // 配置制限アイコンの表示/非表示の反映.
        context.furnitureManager.ngIcon.SetActive(!isStay);

        // 色の更新.
        if (!isStay) {
            SetColor(context.gridColor.reject);
        } else if (cell.y >= 1) { // 床より上に乗っている時.
            SetColor(context.gridColor.ride);
        } else {
            SetColor(context.gridColor.permit);
        }

        // 結果を返す.
        ref_isStay = isStay;
        ref_gridList = gridList;
    }

    //! グリッド更新の床側OnUpdate.
    public override void OnUpdateFloorGrid() {
        // Both updates compute the same validity, but each highlights only its own kind of grid so
        // the floor and wall managers can refresh separately.
        if (isStateWait) {
            return;
        }

        bool isStay = false;
        List<RoomGridBase> gridList = null;
        OnUpdateGrid(ref isStay, ref gridList);

        // 必要とする範囲だけグリッド表示を更新.
        Color color = context.gridColor.GetProper(this, isStay);
        foreach (RoomGridBase grid in gridList) {
            if (grid is RoomGridFloor) {
                grid.SetHighlight(this, color);
            }
        }
    }

    //! グリッド更新の壁側OnUpdate.
    public override void OnUpdateWallGrid() {
        if (isStateWait) {
            return;
        }

        bool isStay = false;
        List<RoomGridBase> gridList = null;
        OnUpdateGrid(ref isStay, ref gridList);

        // 必要とする範囲だけグリッド表示を更新.
        Color color = context.gridColor.GetProper(this, isStay);
        foreach (RoomGridBase grid in gridList) {
            if (grid is RoomGridWall) {
                grid.SetHighlight(this, color);
            }
        }
    }

    //! ドラッグ終了時の更新.
    public override void OnTouchEnd() {
        // Direction may have flipped during the drag, so the matching collider is re-selected.
        base.OnTouchEnd();
        ChangeCollider();
    }
}
