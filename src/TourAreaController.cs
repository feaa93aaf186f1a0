/*
 * Shows the tour areas on a rotating dial. setActive starts the dial, and a confirmed area hides
 * the dial and hands the area id to TourRoot. checkEnd runs every frame.
 */
using UnityEngine;

public class TourAreaController : common_Controller
{
    int area_id;
    public TourAreaRotateDialController rotateArea;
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
        // The dial is given ChangeActiveNum, which does nothing here, and onPushDecideQuest, which
        // it calls with the confirmed area.
        rotateArea.setActive( ChangeActiveNum, onPushDecideQuest);
    }

    public void ChangeActiveNum( int num )
    {
    }

    public void onPushDecideQuest( AreaInfo i_area )
    {
        rotateArea.HideDial();
        ObjectManager.Instance.TourRoot.SelectArea( i_area.id );
    }
}
