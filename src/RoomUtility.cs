/*
 * Provides grid geometry for placing room contents: cell-unit rectangles on the x–z plane,
 * rotation and mirror helpers, height spans, point-in-quad tests, content type checks and
 * time-left text. RoomRect.Set sorts every rectangle so that left/right hold the smaller/larger x
 * and top/bottom the larger/smaller z, and each rectangle builder here ends in Set. CreateRect
 * places a content's footprint from its cell, offset and size, InvertRect mirrors it when the
 * content's direction is nonzero, and CreateRelationRect unions these over a whole furniture tree.
 * AddGridsFromRect turns a rectangle into floor or wall grid cells, and the time helpers shift the
 * local clock by UserData.server_date_diff.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ルーム画面の矩形データ
/// </summary>
[Serializable]
public struct RoomRect
{
    /// <summary>
    /// After Set, left &lt;= right and bottom &lt;= top. The bounds are inclusive cell indices,
    /// since CreateRect subtracts 1 from width and depth.
    /// </summary>
    public int left; // 左
    public int right; // 右
    public int top; // 前
    public int bottom; // 後ろ

    /// <summary>
    /// 値のセット
    /// <param name="in_left">左(X+)(上限X値)</param>
    /// <param name="in_right">右(X-)(下限X値)</param>
    /// <param name="in_top">前(Z-)(上限Z値)</param>
    /// <param name="in_bottom">奥(Z+)(下限Z値)</param>
    /// </summary>
    public void Set(int in_left, int in_right, int in_top, int in_bottom)
    {
        // Sorts each pair whatever order it arrives in, so callers can pass rotated or mirrored
        // corners directly. Example: Set(5, 2, 1, 4) gives left 2, right 5, top 4, bottom 1.
        this.left = in_left > in_right ? in_right : in_left;
        this.right = in_right < in_left ? in_left : in_right;
        this.top = in_top < in_bottom  ? in_bottom : in_top;
        this.bottom = in_bottom > in_top  ? in_top :in_bottom;
    }
}

/// <summary>
/// ルーム画面に関する機能
/// </summary>
public static class RoomUtility
{
    /// <summary>
    /// 度→ラジアン変換
    /// <param name="in_degree">度数</param>
    /// </summary>
    public static float ToRadian(float in_degree)
    {
        // Example: 90 degrees gives PI / 2, about 1.5708.
        return (Mathf.PI / 180.0f) * in_degree;
    }

    /// <summary>
    /// 中心点を起点にベクトルを回転
    /// <param name="in_center">回転を行う起点</param>
    /// <param name="in_target">回転対象</param>
    /// <param name="in_radian">回転角度(ラジアン)</param>
    /// </summary>
    public static Vector2 OffsetRotate(Vector2 in_center, Vector2 in_target, float in_radian)
    {
        Vector2 relativeVector; // 中心点からのベクトル

        // 中心点からターゲットへのベクトル算出
        relativeVector = in_target - in_center;

        // XY回転変換(z軸で回転してXはx軸、YはY軸の座標になる回転)
        Vector2 rotateVector;
        // Counter-clockwise rotation about in_center. Example: center (0, 0), target (1, 0) and 90
        // degrees give about (0, 1). The results carry float error, which is why RotateRect rounds
        // them.
        rotateVector.x = Mathf.Cos(in_radian) * relativeVector.x - Mathf.Sin(in_radian) * relativeVector.y;
        rotateVector.y = Mathf.Sin(in_radian) * relativeVector.x + Mathf.Cos(in_radian) * relativeVector.y;

        // 回転ベクトルに中心点を加えて、実際の座標取得
        return (rotateVector + in_center);
    }

    /// <summary>
    /// 配置データ同士の反転処理
    /// <param name="in_center">反転の起点になる配置データ</param>
    /// <param name="in_target">反転対象の配置データ</param>
    /// </summary>
    public static RoomAxis OffsetInvert(RoomAxis in_center, RoomAxis in_target)
    {
        RoomAxis cell;

        // 中心点から対象点を引いて（-> 相対点を出して）反転して足す
        cell.z = (in_target.x - in_center.x) + in_center.z;
        cell.y = 0; // 使用しない
        cell.x = (in_target.z - in_center.z) + in_center.x;

        return cell;
    }

    /// <summary>
    /// 配置データ矩形作成
    /// <param name="in_content">利用するインベントリデータ</param>
    /// <param name="ref_rect">矩形データ(参照)</param>
    /// <param name="in_center">矩形作成の起点になる配置データ</param>
    /// </summary>
    public static void CreateRect(RoomContentBase in_content, ref RoomRect ref_rect, RoomAxis in_center)
    {
        // scenario座標系 -> unity座標系(x = x , z = zになる)
        ref_rect.Set(
            in_center.x - in_content.offset.x,
            in_center.x - in_content.offset.x + in_content.size.width  - 1,
            in_center.z - in_content.offset.z + in_content.size.depth  - 1,
            in_center.z - in_content.offset.z
        );
    }

    /// <summary>
    /// 配置リレーションノード矩形作成
    /// <param name="in_root">木構造のルート</param>
    /// <param name="ref_rect">矩形データ(参照)</param>
    /// <param name="in_center">矩形作成の起点になる配置データ</param>
    /// </summary>
    public static void CreateRelationRect(RoomFurnitureRelationNode in_root, ref RoomRect ref_rect, RoomAxis in_center)
    {
        // Captured by the traversal callback and overwritten for each node.
        RoomAxis cell = default(RoomAxis);

        RoomRect vRect = new RoomRect();

        // ルートノードの矩形作成
        RoomRect result = vRect;
        // Root footprint: CreateRect puts left at cell x minus offset x with right width - 1
        // further, and bottom at cell z minus offset z with top depth - 1 further. Example: cell x
        // 10, z 4, offset x 1, z 0, width 3, depth 2 give left 9, right 11, top 5, bottom 4.
        // InvertRect then mirrors it if the root's direction is nonzero.
        CreateRect(in_root.node, ref result, in_center);
        InvertRect(in_root.node, ref result, in_center);

        if (in_root != null)
        {
            // Root -> Child -> Child.... -> Root
            in_root.PostOrder((RoomFurnitureBase item) =>
            {
                // 配置情報を生成
                cell.z = in_center.z + item.relation.z;
                // Each node's cell is the center plus its stored relation.
                cell.x = in_center.x + item.relation.x;
                cell.y = 0; // 高さは不使用

                // 向きが前と違う場合（未配置の場合）反転させた位置にする
                if (in_root.node.direction != in_root.node.beforeDirection)
                {
                    // When the root's direction differs from its beforeDirection, the node
                    // position is also mirrored across the center, matching the mirrored
                    // footprints.
                    cell = OffsetInvert(in_center, cell);
                }

                // ツリーの各接点を矩形化
                CreateRect(item, ref vRect, cell);
                InvertRect(item, ref vRect, cell);

                // Grows result into the bounding box of every footprint seen so far.
                result.left   = Mathf.Min(result.left, vRect.left);
                result.right  = Mathf.Max(result.right, vRect.right);
                result.top    = Mathf.Max(result.top, vRect.top);
                result.bottom = Mathf.Min(result.bottom, vRect.bottom);
            });
        }

        // The caller's rect is replaced only here, so its incoming value is never read.
        ref_rect = result;
    }

    /// <summary>
    /// 矩形情報の回転
    /// <param name="in_content">配置しているインベントリデータ</param>
    /// <param name="ref_rect">矩形データ(参照)</param>
    /// <param name="in_rotateOrigin">矩形作成の起点になる配置データ</param>
    /// <param name="in_isInversion">左右反転識別</param>
    /// </summary>
    public static void RotateRect(RoomContentBase in_content, ref RoomRect ref_rect, RoomAxis in_rotateOrigin, bool in_isInversion)
    {
        // 回転の種類を調べて左右反転を施す
        int addDirection =
            in_content.direction * (in_isInversion ? -1 : 1);

        // 各3点の設定
        Vector2 origin = new Vector2(in_rotateOrigin.x, in_rotateOrigin.z);
        // Only two diagonal corners are rotated, by direction quarter turns (negated when
        // in_isInversion is set). After a quarter turn they are still diagonal, and Set sorts them
        // back into bounds.
        Vector2 a      = new Vector2(ref_rect.left, ref_rect.top);
        Vector2 b      = new Vector2(ref_rect.right, ref_rect.bottom);

        // 回転
        float rad = RoomUtility.ToRadian(addDirection * 90);
        // Example: origin (0, 0), rect left 0, right 2, top 1, bottom 0, direction 1. a (0, 1)
        // becomes (-1, 0) and b (2, 0) becomes (0, 2), so after rounding Set gives left -1, right
        // 0, top 2, bottom 0: the 3-by-2 footprint turned into 2-by-3.
        a = RoomUtility.OffsetRotate(origin, a, rad);
        b = RoomUtility.OffsetRotate(origin, b, rad);

        // 矩形データの再構成
        ref_rect.Set(Mathf.RoundToInt(a.x), Mathf.RoundToInt(b.x), Mathf.RoundToInt(a.y), Mathf.RoundToInt(b.y));
    }

    /// <summary>
    /// 矩形情報の反転
    /// <param name="in_content">配置しているインベントリデータ</param>
    /// <param name="ref_rect">矩形データ(参照)</param>
    /// <param name="in_invertOrigin">反転に利用する起点</param>
    /// </summary>
    public static void InvertRect(RoomContentBase in_content, ref RoomRect ref_rect, RoomAxis in_invertOrigin)
    {
        // 反転が必要ないものは除外
        if (in_content.direction == 0)
        {
            // Any nonzero direction mirrors; the value's sign or size makes no difference to the
            // result.
            return;
        }

        RoomAxis center;
        RoomAxis pos1, pos2;

        // 情報のコピー
        center.z = in_invertOrigin.z;
        center.x = in_invertOrigin.x;
        center.y = 0; // 不使用

        // Only the two diagonal corners are mirrored; Set re-sorts them afterwards.
        pos1.z = ref_rect.top;
        pos1.x = ref_rect.left;
        pos1.y = 0; // 不使用
        pos2.z = ref_rect.bottom;
        pos2.x = ref_rect.right;
        pos2.y = 0; // 不使用

        // -回転で反転したり四隅が基準になり直してるので反転すれば矩形完成
        pos1 = RoomUtility.OffsetInvert(center, pos1);
        // Example: origin x 0, z 0 and rect left 0, right 2, top 0, bottom 0. Corner (0, 0) stays
        // put and (2, 0) becomes x 0, z 2, so the 3-by-1 footprint becomes 1-by-3.
        pos2 = RoomUtility.OffsetInvert(center, pos2);

        // 矩形データの再構成
        ref_rect.Set(pos1.x, pos2.x, pos1.z, pos2.z);
    }

    /// <summary>
    /// 矩形情報が含まれているか判定
    /// <param name="in_inner">内側にあるか判定される矩形</param>
    /// <param name="in_outer">含んでいるか判定する矩形</param>
    /// </summary>
    public static bool IsContainRect(RoomRect in_inner, RoomRect in_outer)
    {
        bool isContain = true; // 保険で真で初期化

        // Containment is inclusive on every side, so equal rectangles count as contained. The test
        // relies on both rects having been sorted by Set.
        isContain &= in_inner.left   >= in_outer.left;
        isContain &= in_inner.right  <= in_outer.right;
        isContain &= in_inner.top    <= in_outer.top;
        isContain &= in_inner.bottom >= in_outer.bottom;

        return isContain;
    }

    /// <summary>
    /// 家具配列の高さ計算
    /// <param name="in_targetList">配置しているインベントリデータの配列</param>
    /// </summary>
    public static int CalculateFurnituresHeight(List<RoomFurnitureBase> in_targetList)
    {
        // Height runs from the lowest cell y to the highest topHeight across all items, not per
        // item. Example: items at y 0 with top 3 and at y 3 with top 5 give 5.
        int min = int.MaxValue;
        int max = int.MinValue;

        // 対象情報毎の参照
        foreach (RoomContentBase item in in_targetList)
        {
            // 最小と最大値の計算
            min = Mathf.Min(min, item.cell.y);
            max = Mathf.Max(max, item.topHeight);
        }

        return max - min;
    }

    /// <summary>
    /// 家具リレーションノードの高さ計算
    /// <param name="in_root">木構造のルート</param>
    /// </summary>
    public static int CalculateRelationHeight(RoomFurnitureRelationNode in_root)
    {
        int min;
        int max;

        // 最小と最大値の初期化
        min = in_root.node.cell.y;
        max = in_root.node.topHeight;

        if (in_root != null)
        {
            in_root.PostOrder((RoomFurnitureBase item) =>
            {
                // 最小と最大値の計算
                min = Mathf.Min(min, item.cell.y);
                max = Mathf.Max(max, item.topHeight);
            });
        }

        return max - min;
    }

    /// <summary>
    /// ベクトルの外積
    /// <param name="in_vec1">利用ベクトル1</param>
    /// <param name="in_vec2">利用ベクトル2</param>
    /// </summary>
    public static float Vector2Cross(Vector2 in_vec1, Vector2 in_vec2)
    {
        // The z part of the 3D cross product, positive when in_vec2 lies counter-clockwise of
        // in_vec1. Example: (1, 0) and (0, 1) give 1.
        return in_vec1.x * in_vec2.y - in_vec1.y * in_vec2.x;
    }

    /// <summary>
    /// 矩形内に座標があるか
    /// <param name="in_p1">矩形点1</param>
    /// <param name="in_p2">矩形点2</param>
    /// <param name="in_p3">矩形点3</param>
    /// <param name="in_p4">矩形点4</param>
    /// <param name="in_target">調べる点</param>
    /// </summary>
    public static bool IsInsideRect(
	    Vector2 in_p1, Vector2 in_p2, Vector2 in_p3, Vector2 in_p4, Vector2 in_target
	) {
		Vector2 a, b;
        bool isInside = true;

		// Every edge test needs a strictly negative cross product, so the corners must run
		// clockwise (x right, y up) around a convex shape. A point on an edge gives 0 and counts
		// as outside. Example: corners (0,0), (0,1), (1,1), (1,0) and target (0.5, 0.5): the first
		// test gives (0, -1) x (-0.5, -0.5) = -0.5. With counter-clockwise corners an inside point
		// gives positive values and the result is false.
		a = in_p1 - in_p2;
		b = in_p1 - in_target;
        isInside &= Vector2Cross(a, b) < 0.0f;

		a = in_p2 - in_p3;
		b = in_p2 - in_target;
        isInside &= Vector2Cross(a, b) < 0.0f;

		a = in_p3 - in_p4;
		b = in_p3 - in_target;
        isInside &= Vector2Cross(a, b) < 0.0f;

		a = in_p4 - in_p1;
		b = in_p4 - in_target;
        isInside &= Vector2Cross(a, b) < 0.0f;

        return isInside;
	}

    /// <summary>
    /// スプライトサイズから実際に必要なピボット設定値を算出
    /// <param name="in_sprite">元になるスプライト</param>
    /// <param name="in_pivot">元にするピボット</param>
    /// </summary>
    public static Vector2 GetPivotOffset(Sprite in_sprite, Vector2 in_pivot)
    {
        Vector2 offset = Vector2.zero;

        if (in_sprite != null)
        {
            Vector2 size = in_sprite.bounds.size;

            // x subtracts the sprite's pivot while y adds it, and a null sprite gives zero.
            // Example: bounds size (2, 4), in_pivot (0.5, 0.5) and sprite pivot (1, 1) give (0,
            // 3).
            offset.x =   size.x * in_pivot.x - in_sprite.pivot.x;
            offset.y =   size.y * in_pivot.y + in_sprite.pivot.y;
        }

        return offset;
    }
    public static bool IsFurniture(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }
        else
        {
            // A null content is not furniture; otherwise the content type alone decides.
            return IsFurniture(in_content.contentType);
        }
    }

    /// <summary>
    /// 家具コンテンツであるかの判定
    /// <param name="in_contentType">判定に利用するContentタイプ</param>
    /// </summary>
    public static bool IsFurniture(RoomDefine.CONTENT_TYPE in_contentType)
    {
        bool isTarget = false;

        // True for floor or wall types; FURNITURE_BORDER counts as both.
        isTarget |= IsFurnitureFloor(in_contentType);
        isTarget |= IsFurnitureWall(in_contentType);

        return isTarget;
    }
    public static bool IsFurnitureFloor(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }
        else
        {
            return IsFurnitureFloor(in_content.contentType);
        }
    }
    public static bool IsFurnitureFloor(RoomDefine.CONTENT_TYPE in_contentType)
    {
        bool isTarget = false;

        isTarget |= (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_FLOOR);
        // FURNITURE_GROUP also counts as a floor type.
        isTarget |= (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_GROUP);
        isTarget |= (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_BORDER); // 床に含む

        return isTarget;
    }

    public static bool IsFurnitureWall(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }
        else
        {
            return IsFurnitureWall(in_content.contentType);
        }
    }
    public static bool IsFurnitureWall(RoomDefine.CONTENT_TYPE in_contentType)
    {
        bool isTarget = false;

        isTarget |= (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_WALL);
        isTarget |= (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_BORDER); // 壁にも含む

        return isTarget;
    }

    public static bool IsFurnitureBorder(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }
        else
        {
            return IsFurnitureBorder(in_content.contentType);
        }
    }

    public static bool IsFurnitureBorder(RoomDefine.CONTENT_TYPE in_contentType)
    {
        return (in_contentType == RoomDefine.CONTENT_TYPE.FURNITURE_BORDER);
    }

    /// <summary>
    /// 自キャラクターが乗れる家具コンテンツであるかの判定
    /// <param name="in_content">判定に利用するインベントリデータ</param>
    /// </summary>
    public static bool IsRideSelf(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }

        bool isTarget = false;

        // SELF and BOTH allow the player's own character.
        isTarget |= (in_content.rideType == RoomDefine.RIDE_TYPE.SELF);
        isTarget |= (in_content.rideType == RoomDefine.RIDE_TYPE.BOTH);

        return isTarget;
    }

    /// <summary>
    /// 相方キャラクターが乗れる家具コンテンツであるかの判定
    /// <param name="in_content">判定に利用するインベントリデータ</param>
    /// </summary>
    public static bool IsRidePartner(RoomContentBase in_content)
    {
        if (in_content == null)
        {
            return false;
        }

        // [!] やや特殊。高さが皿より高いコンテンツは相方キャラを乗せない
        bool isTarget = false;

        // A content of height 0 takes the partner whatever its rideType.
        isTarget |= (in_content.size.height == 0);
        isTarget |= (in_content.rideType == RoomDefine.RIDE_TYPE.PARTNER);
        isTarget |= (in_content.rideType == RoomDefine.RIDE_TYPE.BOTH);

        return isTarget;
    }

    /// <summary>
    /// 描画順をDepthに変更
    /// <param name="in_drawOrder">元になる描画順</param>
    /// </summary>
    public static float DrawOrderToDepth(int in_drawOrder)
    {
        // Each draw-order step moves depth 5 units lower. Example: order 3 gives -15 and order 0
        // gives 0.
        return 5f * -(float)in_drawOrder;
    }

    /// <summary>
    /// 参照グリッド配列に矩形情報を利用したグリッド配列を追加
    /// <param name="in_contents">対象になる家具コンテンツ配列</param>
    /// <param name="ref_gridList">追加対象の配列(参照)</param>
    /// <param name="in_isForDrawing">計算対象の矩形データ（有効：描画矩形データ/無効：配置矩形データ）</param>
    /// </summary>
    public static void AddGridsFromRect(
        RoomContext      in_context,
        List<RoomContentBase>  in_contents,
        ref List<RoomGridBase> ref_gridList,
        bool                   in_isForDrawing
    ) {
        // Grids shared by several contents are added once, because each call skips entries already
        // in the list.
        foreach (RoomContentBase content in in_contents)
        {
            AddGridsFromRect(in_context, content, ref ref_gridList, in_isForDrawing);
        }
    }

    public static void AddGridsFromRect(
        RoomContext      in_context,
        RoomContentBase  in_content,
        ref List<RoomGridBase> ref_gridList,
        bool                   in_isForDrawing
    ) {
        // 対象の矩形データ
        RoomRect rect = in_isForDrawing ? in_content.drawRect : in_content.rect;

        // Floor is tested first and returns, so FURNITURE_BORDER, which is both floor and wall,
        // only ever adds floor grids. Content of neither kind adds nothing.
        if (IsFurnitureFloor(in_content))
        {
            List<RoomGridFloor> floorGrids = in_context.gridFloorManager.DeploymentToFloor(rect);

            // 入力先に参照があるか判定
            foreach(RoomGridFloor floorGrid in floorGrids)
            {
                // Contains is a linear scan; it keeps the list free of duplicates without changing
                // the existing order.
                if (!ref_gridList.Contains(floorGrid))
                {
                    ref_gridList.Add(floorGrid);
                }
            }

            return;
        }

        if (IsFurnitureWall(in_content))
        {
            List<RoomGridWall> wallGrids = in_context.gridWallManager.DeploymentToWall(rect);

            // 入力先に参照があるか判定
            foreach(RoomGridWall wallGrid in wallGrids)
            {
                if (!ref_gridList.Contains(wallGrid))
                {
                    ref_gridList.Add(wallGrid);
                }
            }

            return;
        }
    }

    public static bool IsTimeOver(string in_endDate)
    {
        if (string.IsNullOrEmpty(in_endDate))
        {
            return false;
        }

        DateTime endDate = new DateTime();
        // A null or empty string counts as not over. If parsing fails, TryParse leaves endDate at
        // DateTime.MinValue, which counts as already over.
        DateTime.TryParse(in_endDate, out endDate);

        return  IsTimeOver(endDate);
    }

    public static bool IsTimeOver(DateTime in_endDate)
    {
        // Current time is the local clock shifted by UserData.server_date_diff; reaching the end
        // time exactly counts as over.
        return (System.DateTime.Now.Add(UserData.server_date_diff).Ticks) >= in_endDate.Ticks;
    }

    public static string GetTimeTextOfTimeLeft(string in_endDate)
    {
        if (string.IsNullOrEmpty(in_endDate))
        {
            return string.Empty;
        }

        DateTime endDate = new DateTime();
        // An unparseable string becomes DateTime.MinValue, giving a negative span and therefore
        // empty text.
        DateTime.TryParse(in_endDate, out endDate);

        return GetTimeTextOfTimeLeft(endDate, null);
    }

    public static string GetTimeTextOfTimeLeft(DateTime in_endDate, string in_format = null)
    {
        DateTime now = System.DateTime.Now.Add(UserData.server_date_diff);
        return GetTimeText(in_endDate - now, in_format);
    }


    public static string GetTimeText(TimeSpan in_timeSpan, string in_format = null)
    {
        string timeText = string.Empty;
        string format = in_format;

        // A negative span, meaning the end time has passed, yields an empty string.
        if (in_timeSpan.Ticks >= 0)
        {
            if (string.IsNullOrEmpty(format))
            {
                // The default text pads days, hours, minutes and seconds to two digits. Example: 1
                // day 2 hours 3 minutes 4 seconds gives 01日02時間03分04秒; 100 or more days print
                // three digits.
                return string.Format("{0:D2}日{1:D2}時間{2:D2}分{3:D2}秒", in_timeSpan.Days, in_timeSpan.Hours, in_timeSpan.Minutes, in_timeSpan.Seconds);
            }

            // A custom format is applied to the span added to zero ticks. Hour, minute and second
            // fields show the span's parts, but day fields count from day 1, so a span under one
            // day prints day 1.
            timeText = new DateTime(0).Add(in_timeSpan).ToString(format);
        }

        return timeText;
    }
}
