using UnityEngine;

/// <summary>
/// モーダルロッククラス
/// </summary>
public class ModalLock : SBRBehaviour 
{
	/// <summary>
	/// The obj modal lock.
	/// </summary>
	GameObject objModalLock;

    /// <summary>
    /// 同時に表示されたモーダル全て，タッチを受けないようにする
    /// </summary>
    /// <param name="in_obj"></param>
    /// <param name="time"></param>
    public void StartLock(GameObject in_obj, float time)
    {
		objModalLock = new GameObject("modalLock");
		objModalLock.AddComponent<BoxCollider>();
		objModalLock.transform.parent = in_obj.transform.parent;
		objModalLock.layer   = in_obj.layer;
        objModalLock.transform.localPosition = new Vector3(0.0f, 0.0f, in_obj.transform.localPosition.z - 300);
		objModalLock.transform.localScale= new Vector3(2000.0f, 2000.0f, 1.0f);
		Destroy(objModalLock, time);
    }
}
