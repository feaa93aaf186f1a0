/*
 * Loads prefabs from Resources and instantiates them under a parent while keeping their authored
 * local position and scale, then returns a component of the requested type. If the new object has
 * a ModalLock, it is started for 0.3 seconds. The instance helpers run actions after a number of
 * frames through one coroutine. They are used to activate an object and re-lay out a grid or
 * table, or to destroy an object, one frame later.
 */
using System.Collections;
using UnityEngine;
using System;
/// <summary>
/// Prefab管理用クラス。
/// 生成したオブジェクトには代表クラスを持たせておく。
/// </summary>
public class PrefabBehaviour : common_Controller {
	/// <summary>
	/// PrefabBehaviour を拡張したクラスのインスタンスを生成
	/// </summary>
	/// <returns>生成したオブジェクトの代表クラス。</returns>
	/// <param name="in_prefabPath">Prefab path.</param>
	/// <param name="parentTr">Parent tr.</param>
	public static T Load<T>(string in_prefabPath, Transform parentTr) 
	                        where T : PrefabBehaviour {
		GameObject gameObj;
		try {
			gameObj = Resources.Load(in_prefabPath)as GameObject;
			// Returns null when the path holds no GameObject or loading throws, so callers must
			// check the result.
			if (gameObj == null) return null;
			gameObj = Instantiate(gameObj)as GameObject;
		}catch (Exception) { return null; }
		// 親を登録し座標、スケールを初期化
		Vector3 locationpos = gameObj.transform.localPosition;
		Vector3 locationScale = gameObj.transform.localScale;
		gameObj.transform.parent = parentTr;
		gameObj.transform.localPosition = locationpos;
		gameObj.transform.localScale    = locationScale;
		StartLock(gameObj, 0.3f);
		// Null if the prefab root carries no component of type T.
		return gameObj.GetComponent<T>();
	}
	public static void StartLock(GameObject in_obj, float time) {
		ModalLock l = in_obj.GetComponent<ModalLock>();
		if(l != null) l.StartLock(in_obj, time);
	}
	/// <summary>
	/// 親要素を変更した場合にスケール等が変更される対応
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="parentTr">Parent tr.</param>
	public void SetParent(GameObject obj, Transform parentTr){
		Vector3 location = obj.transform.localPosition;
		Vector3 locationScale = obj.transform.localScale;
		obj.transform.parent = parentTr;
		obj.transform.localPosition = location;
		obj.transform.localScale    = locationScale;
	}

	public void Reposition(GameObject in_gameObject, UIGrid in_grid){
		StartCoroutine(WaitFrame(1, ()=>{
			in_gameObject.SetActive(true);
			in_grid.Reposition();
		}));
	}
	public void Reposition(GameObject in_gameObject, UITable in_table){
		StartCoroutine(WaitFrame(1, ()=>{
			in_gameObject.SetActive(true);
			in_table.Reposition();
		}));
	}
	public void WaitFramePoint(int count, Action action){
		StartCoroutine(WaitFrame(count, action));
	}

	public void MyDestroy(GameObject in_gameObject){
		StartCoroutine(WaitFrame(1, ()=>{
			Destroy(in_gameObject);
		}));
	}

	private IEnumerator WaitFrame(int delayFrameCount, Action action)
	{
		// With a count of zero the action runs at once inside StartCoroutine; a count of 1 runs it
		// on the next frame.
		for (int i = 0; i < delayFrameCount; i++)
		{
			yield return null;
		}
		action.Invoke();
	}

	private IEnumerator WaitTime(float delaySeconds, Action action)
	{
		yield return new WaitForSeconds(delaySeconds);
		action.Invoke();
	}
	
}
