/*
 * Builds a tappable logo under t_BandLogoParent for each band with disp_flg set, and forwards the
 * picked band to the callback given in SetActive. The layout is tidied afterwards by the
 * wait_reposition coroutine.
 */
using UnityEngine;

public class TrainingBandSelect : common_Controller
{
    public Transform t_BandLogoParent;

    public GetUserBand get_user_band;

    System.Action<BandInfo> callBackSelectBand;

    public void SetActive(System.Action<BandInfo> callback)
    {
        this.callBackSelectBand = callback;

        CreateBandList();
    }

    void CreateBandList()
    {
        foreach (var ids in BandData.bandList)
        {
            BandInfo band = ids.Value;

            if (band.disp_flg)
            {
                GameObject i_createLogo = InstantiateObjects("Prefabs/2_BandItems/", "BandLogo", t_BandLogoParent.gameObject);

                CreateBandLogo i_band_logo = i_createLogo.GetComponent<CreateBandLogo>();
                i_band_logo.SetActive(band, OnPushBandLogo);
            }
        }

        // Repositioning starts only after every logo has been created, so the layout includes all
        // of them.
        StartCoroutine(wait_reposition(t_BandLogoParent.gameObject));
    }

    void OnPushBandLogo(BandInfo selectBand)
    {
        // The callback must have been set through SetActive before any logo is pushed.
        this.callBackSelectBand(selectBand);
    }
}
