/*
 * Strategy for a prefab pool: it exposes a settable list of contents entries, and for each entry
 * decides visibility, updates the transform, switches the appearance and instantiates a
 * PrefabBehaviour under a given parent.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IPoolPrefabStratage {

    List<PoolPrefabContentsInfo> contentsInfoList { get; set; }

    //! 有効か不明なprefabの表示、非表示
    bool IsDisplay(PoolPrefabContentsInfo info);
    //! prefabの移動、回転、拡大
    void UpdateTranceform(PoolPrefabContentsInfo info);
    //! 外見切り替え
    void DataViewInit(PoolPrefabContentsInfo info);
    //! Prefab生成
    PrefabBehaviour Instantiate(PoolPrefabContentsInfo info, Transform parent);
}
