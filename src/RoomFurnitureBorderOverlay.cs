/*
 * Extends the wall-seam furniture with two extra overlay sprites, used to show overlap with
 * furniture before and behind it. They load with the item, start hidden, and always draw one
 * sorting order above the main sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomFurnitureBorderOverlay : RoomFurnitureBorder {
    //! 前後の家具との重なり表示用.
    [SerializeField] private List<SpriteRenderer> overlayList;

    //! 描画順が使用する数.
    public override int drawOrderRange {
        // Takes two orders: the base order for the main sprites and the base + 1 for the overlays.
        get { return 2; }
    }

    //! 初期化.
    public override void Prepare(RoomContext in_context) {
        base.Prepare(in_context);
    }

    //! 生成.
    public override void Create() {
        base.Create();
        SetOverlay();
    }

    //! オーバーレイの作成.
    private void SetOverlay() {

        string itemId = itemData.item_id.ToString();
        // The same "lf_"/"rf_" pairing as the main sprites, with an "_overlay" suffix.
        overlayList[0].sprite = RoomAssetBundleCache.instance.LoadSprite($"{itemId}", $"lf_{itemId}_overlay");
        overlayList[1].sprite = RoomAssetBundleCache.instance.LoadSprite($"{itemId}", $"rf_{itemId}_overlay");

        // Both overlays start inactive; nothing here turns them on.
        UtilComponent.SetActive(overlayList[0].gameObject, false);
        UtilComponent.SetActive(overlayList[1].gameObject, false);
    }

    //! 基準のorder in layerから自分で使う分のorder in layerを決定.
    public override void SetDrawOrder(int in_baseOrder) {
        base.SetDrawOrder(in_baseOrder);
        foreach (SpriteRenderer item in overlayList) {
            item.sortingOrder = in_baseOrder + 1;
        }
    }
}
