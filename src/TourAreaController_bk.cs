/*
 * Builds one button per entry in the data manager's tour list and passes this object to each
 * button. A button reports its area id back by message to onPushDecideQuest, which forwards the id
 * to TourRoot.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourAreaController_bk : common_Controller
{
    public Transform t_grid;
    int area_id;
    int band_id = 1;
    
    void Update()
	{
		checkEnd();
	}

	public void setActive()
	{
        callBackButton( false );
        setAreaInfo();
	}

    void setAreaInfo()
    {
        GameObject obj = null;

        Dictionary<int, AreaInfo> dic = ObjectManager.Instance.dataManager.tourDat.tourList;

        foreach (KeyValuePair<int, AreaInfo> item in dic)
        {
            obj = InstantiateObjects( "Prefabs/1_TourItems/" , "AreaButton" ,t_grid.gameObject);
            // Passing this object lets the button call onPushDecideQuest on it through
            // SendMessage.
            obj.GetComponent<TourAreaMakeItem>().setActive( item.Value, this.gameObject );
        }
        // Repositioning is handed to the wait_reposition coroutine rather than done right away.
        base.StartCoroutine( wait_reposition( t_grid.gameObject ) );
    }

    public void onPushDecideQuest( int i_area_id )
    {
        ObjectManager.Instance.TourRoot.SelectArea( i_area_id );
    }
}
