/*
 * Handles ordinary floor furniture that either stands alone or belongs to a RoomFurnitureGroup.
 * When grouped, activeGrid and entity redirect to the group parent, so rect, position and image
 * placement follow the group. Set-up and state handling are then left to the parent. Alignment
 * snaps to a floor grid, keeps the rect on the floor, sets height, positions the sprite, and
 * commits only the floor manager while moving.
 */
using UnityEngine;

public class RoomFurnitureFloor : RoomFurnitureFloorBase {
    //! 所属するグループの親.
    protected RoomFurnitureGroup groupParent;

    //! 最終床.
    public override RoomGridBase activeGrid {
        get {
            // 最終床をグループが持つならそれを返す.
            return (groupParent != null) ? groupParent.activeGrid : base.activeGrid;
        }
    }

    //! 実体.
    public override RoomContentBase entity {
        get {
            // グループに所属するならそのグループを返す.
            return (groupParent != null) ? groupParent : this;
        }
    }

    //! 初期化.
    public override void Prepare(RoomContext in_context) {
        base.Prepare(in_context);

        // グループに所属してるなら親クラスから配置済み情報を取得するので返す.
        if (itemData.isGrouped) {
            return;
        }

        RoomGridBase grid = context.gridFloorManager.GetGrid(itemData.z, itemData.x);
        Alignment(grid);
        LinkToGrid(true);
    }

    //! 生成.
    public override void Create() {
        string parentItemId = itemData.item_id.ToString();  // グループの場合を考慮してどちらが親かを整理しておく.
        // The bundle is always the parent item's. Grouped members pick sprite names by subItemId:
        // item_id 100 with subItemId 101 loads "lf_101" and "rf_101" from bundle "100".
        string itemId = itemData.isGrouped ? itemData.subItemId.ToString() : itemData.item_id.ToString();
        rendererList[0].sprite = RoomAssetBundleCache.instance.LoadSprite(parentItemId, "lf_" + itemId);
        rendererList[1].sprite = RoomAssetBundleCache.instance.LoadSprite(parentItemId, "rf_" + itemId);

        // 入力用モジュール.
        RoomFurnitureInputModule input = gameObject.AddComponent<RoomFurnitureInputModule>();
        input.Prepare(context, this);
        inputModuleList.Add(input);

        // RaycastTargetにセットしておくコライダー.
        foreach (SpriteRenderer renderer in rendererList) {
            // Colliders are only collected here; unlike the border item, nothing switches them by
            // direction.
            RoomFurnitureCreateCollider.instance.Generate(itemData.item_id, renderer, (result) => {
                colliderList.Add(result);
            });
        }

        // Aligns through entity, which for a grouped member is the group and its active grid.
        entity.Alignment(entity.activeGrid);
        isPrepared = true;

        // グループに所属する場合は状態管理は親に任せるのでスルー.
        if (!itemData.isGrouped) {
            StartCoroutine(Prepared());
        }
    }

    //! GameObject名の調整.
    public override void SetGameObjectName() {
        if (itemData.isGrouped) {
            name = "Floor_" + itemData.subItemId;
        } else {
            name = "Floor_" + itemData.item_id + "_" + itemData.user_room_item_id;
        }
    }

    //! グループの親を設定する.
    /*!
      \param in_groupParent グループ
    */
    public void SetGroupParent(RoomFurnitureGroup in_groupParent) {
        groupParent = in_groupParent;
        // The member's own grid is cleared because activeGrid now comes from the group; input is
        // routed to the group too.
        SetActiveGrid(null);
        SetInputListener(groupParent);
    }

    //! 基準のorder in layerから自分で使う分のorder in layerを決定.
    /*!
      \param in_baseOrder 基準order in layer.
    */
    public override void SetDrawOrder(int in_baseOrder) {
        base.SetDrawOrder(in_baseOrder);
        if (groupParent != null) {
            // The group is given this member's resulting drawOrder.
            groupParent.SetDrawOrderOfGroupMinimum(drawOrder);
        }
    }

    //! 指定したグリッドに対して家具の位置を更新.
    public override void Alignment(RoomGridBase in_grid) {
        if (in_grid == null) {
            return;
        }
        var floorManager = context.gridFloorManager;
        SetActiveGrid(in_grid);
        // Calls the base ChangeImage and UpdateRect explicitly and does no direction check, unlike
        // the border item.
        base.ChangeImage();
        base.UpdateRect();
        if (IsGridOutRange(rect)) {
            SetActiveGrid(floorManager.AdjustFloorByRect(activeGrid, rect));
            base.UpdateRect();
        }
        SetHeight();
        PlacementImage();

        if (isPrepared || isStateEntry) {
            context.contentChaser.SetTarget(this);
        }

        if (isMoving) {
            if (relationTree != null) {
                relationTree.PostOrder(item => {
                    item.OnRelationAlignment(this);
                });
            }
            // Only the floor manager commits; this item takes no wall grids.
            context.gridFloorManager.Commit();
        }
    }

    //! 画像の位置調整.
    public override void PlacementImage() {
        var entityRect = entity.rect;
        RoomGridFloor top = context.gridFloorManager.GetGrid(entityRect.top, entityRect.left);
        RoomGridFloor left = context.gridFloorManager.GetGrid(entityRect.bottom, entityRect.left);
        RoomGridFloor right = context.gridFloorManager.GetGrid(entityRect.bottom, entityRect.right);
        var pivotOffset = RoomUtility.GetPivotOffset(rendererList[0].sprite, context.pivot.bottom);
        float y = Mathf.Min(left.GetBottom().y, right.GetBottom().y);

        Vector3 pos = transform.localPosition;
        pos.x = (top.GetLeft().x + right.GetRight().x) * 0.5f;
        pos.y = pivotOffset.y + y + entity.cell.y * context.gridUnit.height;
        // While moving or targeted by a relation, and standing higher than relation.y, the sprite
        // is drawn 20 units higher.
        if ((isMoving || isRelationTarget) && (cell.y - relation.y > 0)) {
            pos.y += 20.0f;
        }
        transform.localPosition = pos;
    }

    //! 連結ツリーの生成.
    protected override void CreateRelation() {
        // Unlike the border item, this also respects isEnabledRelation.
        if (!isEnabledRelation || isStartedRelation || isStateEntry) {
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
}
