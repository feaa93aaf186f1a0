/*
 * Unity component holding studio entries keyed by ID, rebuilt in full from a server list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudioData : MonoBehaviour
{
	private Dictionary<int, StudioInfo> _studioList;
	public Dictionary<int, StudioInfo> studioList{
		get{
			if(_studioList == null){
				_studioList = new Dictionary<int, StudioInfo> ();
			}
			return _studioList;
		}
	}

	/// <summary>
	/// Returns 0 when no studios are loaded, or when every ID is 0 or negative.
	/// </summary>
	public int GetMaxStudioId(){
		int maxId = 0;
		foreach( KeyValuePair<int, StudioInfo> it in studioList )
		{
			if( maxId < it.Key ) {
				maxId = it.Key;
			}
		}
		return maxId;
	}

	public void SetStudioData(  List<object> i_studioList ){
		// Discards any earlier entries. Add throws if two entries share an ID.
		_studioList = new Dictionary<int, StudioInfo> ();

		foreach( object it in i_studioList )
		{
			StudioInfo data = new StudioInfo( it as Dictionary<string,object> );
			studioList.Add(data.id, data);
		}

	}

}
