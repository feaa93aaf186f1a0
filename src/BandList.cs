/*
 * Adds a logo button for each band in BandData.bandList whose open_idx is not 0, lays the buttons
 * out on the parent's UIGrid, and passes a tapped band to BandRoot.SelectBand.
 */
using UnityEngine;

public class BandList : common_Controller {

	public Transform t_LogoParent;


    public void SetActive() {
        Messages.DebugLog("BandList::SetActive");
        CreateBandLogo();
    }


	private void CreateBandLogo() {
		foreach(var data in BandData.bandList) {
            BandInfo bd = data.Value;

            if(bd.open_idx != 0){
				GameObject logo = InstantiateObjects("Prefabs/2_BandItems/", "BandLogo", t_LogoParent.gameObject);
				logo.GetComponent<CreateBandLogo>().SetActive(bd, OnPushBandLogo);
			}
		}
		// Repositioned once, after every logo has been added, so the grid arranges them all
		// together.
		t_LogoParent.GetComponent<UIGrid>().Reposition();
	}

    private void OnPushBandLogo(BandInfo band) {
        Messages.DebugLog("callback OnPushBandLogo");
        ObjectManager.Instance.BandRoot.SelectBand(band);
    }
}
