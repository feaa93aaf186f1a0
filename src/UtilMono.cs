/*
 * Defers memory cleanup by a few frames. Each static call lazily creates one UtilMono object,
 * raises the flag for its step and restarts the nextFrame countdown. LateUpdate counts down and,
 * at exactly zero, runs the flagged steps in fixed order: cache clean, unused-asset unload, then
 * garbage collection. Requests made before the countdown ends merge into one run, but each one
 * restarts the wait.
 */
using UnityEngine;

public class UtilMono : MonoBehaviour
{	
	private static UtilMono _instance;
	private static UtilMono instance
	{
		get{
			if(_instance == null)
			{
				_instance = new GameObject("UtilMono").AddComponent<UtilMono>();
				return _instance;
			}
			return _instance;
		}
	}

	void LateUpdate()
	{
		MemoryResetCheck();
	}

	private int nextFrame = -1;
	private bool memoryCleanCache = false;
	private bool memoryUnloadUnusedAssets = false;
	private bool memoryGCCollect = false;

	private const int WAIT_FRAME = 2;

	private void MemoryResetCheck()
	{
		// After firing, nextFrame keeps going negative, so only the step to exactly zero triggers.
		// With waitFrame 2 the work runs on the second LateUpdate after the request, while 0 or
		// less never fires until a later request resets it.
		nextFrame--;

		if(nextFrame != 0)
		{
			return;
		}

		if(memoryCleanCache)
		{
			memoryCleanCache = false;
			Caching.CleanCache();
		}

		if(memoryUnloadUnusedAssets)
		{
			memoryUnloadUnusedAssets = false;
			Resources.UnloadUnusedAssets();
		}

		if(memoryGCCollect)
		{
			memoryGCCollect = false;
			System.GC.Collect();
		}
	}

	private void _MemoryReset(int waitFrame = WAIT_FRAME)
	{
		nextFrame = waitFrame;
		memoryCleanCache = true;
		memoryUnloadUnusedAssets = true;
		memoryGCCollect = true;
	}

	private void _MemoryCleanCache(int waitFrame = WAIT_FRAME)
	{
		nextFrame = waitFrame;
		memoryCleanCache = true;
	}

	private void _MemoryUnloadUnusedAssets(int waitFrame = WAIT_FRAME)
	{
		nextFrame = waitFrame;
		memoryUnloadUnusedAssets = true;
	}

	private void _MemoryGCCollect(int waitFrame = WAIT_FRAME)
	{
		nextFrame = waitFrame;
		memoryGCCollect = true;
	}

	/// <summary>
	/// メモリ解放処理 ネームスペースがめちゃくちゃだけど
	/// UnityEngine.Caching.CleanCache()
	/// UnityEngine.Resources.UnloadUnusedAssets()
	/// System.GC.Collect()
	/// </summary>
	public static void MemoryReset(int waitFrame = WAIT_FRAME)
	{
		instance._MemoryReset(waitFrame);
	}

	/// <summary>
	/// メモリ解放処理 ネームスペースがめちゃくちゃだけど
	/// UnityEngine.Caching.CleanCache()
	/// </summary>
	public static void MemoryCleanCache(int waitFrame = WAIT_FRAME)
	{
		instance._MemoryCleanCache(waitFrame);
	}

	/// <summary>
	/// メモリ解放処理 ネームスペースがめちゃくちゃだけど
	/// UnityEngine.Resources.UnloadUnusedAssets()
	/// </summary>
	public static void MemoryUnloadUnusedAssets(int waitFrame = WAIT_FRAME)
	{
		instance._MemoryUnloadUnusedAssets(waitFrame);
	}

	/// <summary>
	/// メモリ解放処理 ネームスペースがめちゃくちゃだけど
	/// System.GC.Collect()
	/// </summary>
	public static void MemoryGCCollect(int waitFrame = WAIT_FRAME)
	{
		instance._MemoryGCCollect(waitFrame);
	}

}
