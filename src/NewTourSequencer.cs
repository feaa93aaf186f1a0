/*
 * Holds the state the tour pages share through PageSequencerBase: the spot dictionary, the
 * selected spot, area, area type, stage and support, the band search data and per-band new-area
 * flags. Init resets all selections, and Fade creates the fade object on first use and then reuses
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSequencer : PageSequencerBase
{
    /// <summary>
    /// ToAreaAction carries the same integer as the SELECT_STAGE page, so it can be passed wherever
    /// a page number is expected.
    /// </summary>
    public enum NextSequenceType { ToAreaAction = (int)NewTourController.TourPage.SELECT_STAGE }
    public Dictionary<int, NewTourSpotInfo> tourInfo;
    public Dictionary<int, bool> bandNewAreaFlags;

    [HideInInspector]
    public int				newSpotId;
    [HideInInspector]
    public NewTourAreaInfo	newAreaInfo;
    [HideInInspector]
    public int             selectSpotId;
    [HideInInspector]
    public int             selectAreaId;
    [HideInInspector]
    public NewTourAreaInfo.AreaType selectAreaType;

    public StageInfoBase selectStage;
    public SupportInfo   selectSupport;

    [HideInInspector]
    public UIAtlas  atlasBandLogo;

    public  BandInfo   searchBandInfo;

    EventFade   fade;

    protected override void Init()
    {
        base.Init();

        bandNewAreaFlags = new Dictionary<int, bool>();
        // Selections return to spot 0, area 0 and the normal area type, so stale choices from an
        // earlier visit are not carried over.
        selectSpotId   = 0;
        selectAreaId = 0;
        selectAreaType = NewTourAreaInfo.AreaType.NORMAL;
        selectStage  = null;
        selectSupport  = null;
        atlasBandLogo  = null;
        searchBandInfo = null;

        newSpotId      = 0;
        newAreaInfo    = new NewTourAreaInfo();
        fade           = null;
    }

    public EventFade Fade()
    {
        // The fade is instantiated under this object only once; later calls return the same
        // instance.
        if (fade == null)
        {
            GameObject obj = InstantiateObjects("Prefabs/C_CommonItems/", "EventFade", gameObject);
            fade = obj.GetComponent<EventFade>();
            fade.SetActive();
        }
        return fade;
    }

    /// <summary>
    /// Does nothing here; subclasses may override it.
    /// </summary>
    public virtual void ForceSelectSpot( int in_spotId )
    {
    }
}
