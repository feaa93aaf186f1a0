/*
 * Page listing bands to search. On first entry it loads the band-logo atlas from an asset bundle
 * and caches it on the sequencer; later entries reuse the cache. Each visible band becomes a logo
 * prefab, and picking one stores the band and moves to area search.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSearchBand : NewTourPageBase, INewTourSearchBandLogo {

	public const string PREFAB_NAME = "NewTourSearchBand";

	public GameObject objectParentBandLogo;

	/**
	 * ページ開始.
	 */
	public override void SetActive(PageSequencerBase in_sequencer){
		base.SetActive(in_sequencer);
		// If the atlas is missing, building waits for setAssetsData, which the bundle load calls
		// back. Otherwise the list is built at once.
		if (GetTourSequencer().atlasBandLogo == null) {
			getAssetsData("BundlesAndroid/OtherItems/", "BandLogoAtlas.unity3d", OptionData.i_version);
		}else{
			CreateBandList();
		}
	}

	/**
	 * ファイルからデータを読み込んだら呼ばれる.
	 */
	public override void setAssetsData(AssetBundle in_asset){
		GameObject go = in_asset.Load("Icons_BandLogoAtlas") as GameObject;
		UIAtlas atlas = go.GetComponent<UIAtlas>();
		// 透過色をTransparentColoredシェーダーにしなおす
		atlas.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;
		GetTourSequencer().atlasBandLogo = atlas;
		CreateBandList();
	}


	/**
	 * バンドロゴリストを作る.
	 */
	private void CreateBandList(){
		NewTourSequencer sequencer = GetTourSequencer();
		foreach (KeyValuePair<int, BandInfo> band in BandData.bandList) {
			BandInfo bandInfo = band.Value;
			// Only bands with disp_flg get a logo. A band with no entry in bandNewAreaFlags is
			// treated as not new.
			if (bandInfo.disp_flg) {
				bool isNewArea = false;
				if (sequencer.bandNewAreaFlags.ContainsKey(bandInfo.id)) {
					isNewArea = sequencer.bandNewAreaFlags[bandInfo.id];
				}
				GameObject insObj = InstantiateObjects("Prefabs/NewTour/", NewTourSearchBandLogo.PREFAB_NAME,
				                            objectParentBandLogo);
				// Zero-padding keeps text order equal to key order; key 7 gives "Band_0007".
				insObj.name = "Band_" + band.Key.ToString().PadLeft(4, '0');
				insObj.GetComponent<NewTourSearchBandLogo>().SetActive(this, sequencer.atlasBandLogo, bandInfo, isNewArea);
			}
		}
		
		// バンドをソートする
		UIGrid grid = objectParentBandLogo.GetComponent<UIGrid>();
		// Repositioning after all logos are created lays them out in one pass.
		grid.Reposition();
	}

	/**
	 * バンドを選択した.
	 */
	public void OnSelectSearchBand(BandInfo in_bandInfo){
		// The choice is stored on the sequencer before switching, so the next page can read it.
		GetTourSequencer().searchBandInfo = in_bandInfo;
		this.pageSequencer.NextSequence((int)NewTourController.TourPage.SEARCH_AREA);
	}
}
