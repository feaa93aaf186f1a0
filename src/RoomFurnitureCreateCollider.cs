/*
 * Builds trigger PolygonCollider2D shapes for sprite renderers, one request at a time, from a
 * lazily created singleton. Generate queues a task, and Next starts a coroutine only when idle,
 * deactivating the object once the queue is empty. Each sprite's outline is computed once by
 * adding a collider to a hidden work renderer, preferring a "_col" sprite, and cached by sprite
 * name. The cached paths are then copied onto the target renderer's collider, optimized, and
 * handed back through the task's callback. Release clears the singleton so the next access to
 * instance builds a fresh one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Collider2DOptimization;

/// <summary>
/// Creates colliders of the furnitures.
/// </summary>
public class RoomFurnitureCreateCollider : SBRBehaviour {

    /// <summary>
    /// Requests for creating PolygonCollider2D.
    /// </summary>
    private class Task {
        private Action<Collider2D> onCreated;

        public Task(int in_itemId, SpriteRenderer in_targetRenderer, Action<Collider2D> in_onCreated) {
            itemId = in_itemId;
            targetRenderer = in_targetRenderer;
            onCreated = in_onCreated;
        }

        public int itemId { get; private set; }
        public SpriteRenderer targetRenderer { get; private set; }
        public void OnCreated(Collider2D in_result) {
            if (onCreated != null) {
                onCreated(in_result);
            }
        }
    }

    //! Tolerance for optimizing the collider.
    private const double COLLIDER_TOLERANCE = 3.0;

    //! Singleton.
    private static RoomFurnitureCreateCollider _instance = null;

    //! Instance.
    public static RoomFurnitureCreateCollider instance {
        get {
            // The object starts inactive with its work renderer hidden; Next activates it only
            // while tasks are pending.
            if (_instance == null) {
                GameObject instance = new GameObject("RoomFurnitureCreateCollider");
                _instance = instance.AddComponent<RoomFurnitureCreateCollider>();
                _instance.workRenderer = instance.AddComponent<SpriteRenderer>();
                _instance.cache = new Dictionary<string, Dictionary<int, Vector2[]>>();
                _instance.tasks = new Queue<Task>();
                _instance.isRuntime = false;
                UtilComponent.SetActive(_instance, false);
                _instance.workRenderer.enabled = false;
            }
            return _instance;
        }
    }

    //! Sprite for generating a path is rendered here;
    private SpriteRenderer workRenderer;

    //! Caches a path of a sprite.
    private Dictionary<string, Dictionary<int, Vector2[]>> cache;

    //! Queue of requests for generating.
    private Queue<Task> tasks;

    //! Prevents generating while generating.
    private bool isRuntime;

    //! Release.
    public void Release() {
        StopAllCoroutines();

        if (workRenderer != null) {
            workRenderer = null;
        }
        if (cache != null) {
            cache = null;
        }
        if (tasks != null) {
            tasks = null;
        }
        // Clearing _instance makes the next instance access create a new object with a new cache
        // and queue.
        _instance = null;
        Utility.DestroyObj(gameObject);
    }

    //! リクエストを送ります.
    ////////////////////////////////////////////////////////////////
    ///Parameters
    /// in_itemId  What item id do you use.
    /// in_targetRenderer  Apply sprite to the PolygonCollider2D.
    /// in_onCreated A request was generated and the issuer is notified.
    ////////////////////////////////////////////////////////////////
    public void Generate(int in_itemId, SpriteRenderer in_targetRenderer, Action<Collider2D> in_onCreated) {
        // The callback fires at least one frame later, after the coroutine's yield.
        tasks.Enqueue(new Task(in_itemId, in_targetRenderer, in_onCreated));
        Next();
    }

    //! Start creating collider.
    private void Next() {
        // isRuntime keeps to one coroutine at a time; each coroutine calls Next again when done,
        // which drains the queue.
        if (tasks == null || isRuntime) {
            return;
        }
        if (tasks.Count <= 0) {
            isRuntime = false;
            UtilComponent.SetActive(base.gameObject, false);
            return;
        }
        UtilComponent.SetActive(base.gameObject, true);
        // StartCoroutine runs the body up to its first yield at once, so the cache entry exists
        // before isRuntime is set.
        StartCoroutine(this.CreateCollider(tasks.Dequeue()));
        isRuntime = true;
    }

    //! Create PolygonCollider2D.
    private IEnumerator CreateCollider(Task in_task) {
        SpriteRenderer renderer = in_task.targetRenderer;
        Sprite sprite = renderer.sprite;
        string spriteName = sprite.name;

        PolygonCollider2D collider;
        // Adding a PolygonCollider2D next to a SpriteRenderer generates its shape from that
        // sprite. The paths are copied and the temporary collider is destroyed. The key is the
        // displayed sprite's name even when a "_col" sprite supplied the shape.
        if (!cache.ContainsKey(spriteName)) {
            Sprite colliderSprite = RoomAssetBundleCache.instance.LoadSprite(in_task.itemId.ToString(), sprite.name + "_col");
            workRenderer.sprite = (colliderSprite != null) ? colliderSprite : sprite;
            collider = gameObject.AddComponent<PolygonCollider2D>();
            AddColliderCache(spriteName, collider);
            Destroy(collider);
            workRenderer.sprite = null;
        }

        yield return null;

        // Applied as a collider to the object.
        renderer = in_task.targetRenderer;
        // The sprite is cleared while the collider is fetched or added, so a new collider does not
        // build its own shape; the cached paths are written instead and the sprite is put back.
        renderer.sprite = null;
        collider = Utility.GetOrAddComponent<PolygonCollider2D>(renderer.transform);
        collider.isTrigger = true;
        renderer.sprite = sprite;
        Dictionary<int, Vector2[]> paths = cache[spriteName];
        collider.pathCount = paths.Count;
        foreach (var path in paths) {
            collider.SetPath(path.Key, path.Value);
        }

        // Every result passes through the optimizer with COLLIDER_TOLERANCE before being reported.
        var optimizer = collider.gameObject.AddComponent<PolygonColliderOptimizer>();
        optimizer.tolerance = COLLIDER_TOLERANCE;
        optimizer.UpdateColliderPoint();

        // 終わったことを依頼者に通知する.
        in_task.OnCreated(collider);
        // Cleared before Next so the following queued task can start.
        isRuntime = false;
        Next();
        yield break;
    }

    //! Caches the data of the collider's path.
    private void AddColliderCache(string in_spriteName, PolygonCollider2D in_collider) {
        // Each path is stored under its index so SetPath can restore it at the same slot;
        // CreateCollider calls this only when the name is not yet cached.
        var item = new Dictionary<int, Vector2[]>();
        for (int i = 0, iMax = in_collider.pathCount; i < iMax; ++i) {
            item.Add(i, in_collider.GetPath(i));
        }
        cache.Add(in_spriteName, item);
    }
}
