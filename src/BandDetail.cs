/*
 * Shows one band's name, tension, soul and profile, then builds an icon for each member once the
 * band's atlas is available. GetBandAtlas loads the atlas from a Resources prefab for bands below
 * version 1, or from an asset bundle whose result arrives later in setAssetsData. Either path ends
 * in CreateBandGroup, which places the icons on a layout chosen by member count. Tapping an icon
 * finds the matching characters in the cached character array and opens a detail modal that uses
 * the same atlas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BandDetail : common_Controller {

    private BandInfo myBand;

    private UIAtlas myBandAtlas;
    private string myBandAtlasName;

    private Vector3[] use_position;

    public UILabel bandNameLabel;
    public UILabel tensionValueLabel;
    public UILabel soulValueLabel;
    public UILabel bandDescriptionLabel;

    public GameObject bandParentObject;

    private CharaInfo[] allCharaArray;

    public Vector3[] chara_pos3 = new Vector3[3];
    public Vector3[] chara_pos4 = new Vector3[4];
    public Vector3[] chara_pos5 = new Vector3[5];
    public Vector3[] chara_pos_none = new Vector3[6];

    public void SetActive( BandInfo band ) {
        Messages.DebugLog("BandDetail::SetActive");
        myBand = band;

        bandNameLabel.text = band.name;
        tensionValueLabel.text = band.hp.ToString();
        soulValueLabel.text = band.soul.ToString();
        bandDescriptionLabel.text = band.profile;

        // Kept hidden until CreateBandGroup has placed the icons and turns it back on at its end.
        bandParentObject.SetActive(false);

        // Cached here because OnPushCharaIcon searches this array whenever an icon is tapped.
        allCharaArray = ObjectManager.Instance.BandRoot.GetAllCharaArray();


        GetBandAtlas();
    }

    private void GetBandAtlas() {
        Messages.DebugLog("GetBandAtlas");
        bool isLoadFlg = false;

        // Bands below version 1 try the bundled Resources copy first. If that prefab is missing,
        // or the version is 1 or higher, isLoadFlg stays false and the asset bundle path below
        // runs instead.
        if(myBand.version < 1f) {
            GameObject res = (GameObject)Resources.Load("Atlas/Band_Select/" + myBand.getAtlasName());
            if(res != null) {
                myBandAtlas = res.GetComponent<UIAtlas>();
                isLoadFlg = true;
                CreateBandGroup();
            }
        }

        if(!isLoadFlg) {
            // Stored because setAssetsData runs later as a callback and needs this name to pull
            // the atlas out of the bundle.
            myBandAtlasName = myBand.getAtlasName();
            getAssetsData( myBand.getAssetName(), myBand.version );
        }
    }

    public override void setAssetsData(AssetBundle i_asset)
    {
        Messages.DebugLog("setAssetsData");
        Messages.DebugLog("myBandAtlasName : " + myBandAtlasName);
        myBandAtlas = ((GameObject)i_asset.Load(myBandAtlasName)).GetComponent<UIAtlas>();

        CreateBandGroup();
    }

    private void CreateBandGroup() {
        int charaIndex = 0;
        // The layout is chosen before the loop because each icon takes the slot that matches its
        // order in charaList: the first icon goes to use_position[0], the second to
        // use_position[1], and so on.
        SetUsePosition();

        float scale = 0;
        int setIndex = 1;

        foreach( KeyValuePair<int, CharaInfo> data in myBand.charaList ) {

            CharaInfo chara = data.Value;

            GameObject obj = InstantiateObjects("Prefabs/2_BandItems/", "chara_sprite", bandParentObject);
            obj.GetComponent <CreateCharaIcon>().SetActive(myBandAtlas, charaIndex, chara, 0.4f, OnPushCharaIcon);
            obj.transform.localPosition = use_position[charaIndex];
            charaIndex ++;
        }
        bandParentObject.SetActive(true);
    }

    private void SetUsePosition()
    {
        Messages.DebugLog("myBand.charaList.Count : " + myBand.charaList.Count);
        // Counts 3, 4 and 5 each have their own layout. Any other count, including 0, falls back
        // to the six-slot chara_pos_none.
        switch ( myBand.charaList.Count )
        {
            case 3:
            use_position = chara_pos3;
            break;

            case 4:
            use_position = chara_pos4;
            break;

            case 5:
            use_position = chara_pos5;
            break;

            default:
            use_position = chara_pos_none;
            break;
        }
    }
    private void OnPushCharaIcon(CharaInfo chara) {
        Messages.DebugLog("callback OnPushCharaIcon");

        // minNum equals chara.id, so the loop runs once and charaIDList ends up as just
        // [chara.id]. The scan below then keeps every cached character that has that id.
        int minNum = chara.id;

        List<int> charaIDList = new List<int>();

        for (int i = minNum; i <= chara.id; i++)
        {
            charaIDList.Add(i);
        }

        int testIndex = 0;
        List<CharaInfo> charaList = new List<CharaInfo>();

        foreach (CharaInfo charaInfo in allCharaArray)
        {
            int index = charaInfo.id;

            foreach (int id in charaIDList)
            {
                if (index == id)
                {
                    charaList.Add(charaInfo);
                    testIndex++;
                }
            }
        }

        this.CreateDetailModal(charaList);
    }

//// CallBack
    private void CreateDetailModal(List<CharaInfo> charaList) {
        // The modal is parented to this controller's parent, not to this object, so it becomes a
        // sibling of the detail view.
        GameObject obj = InstantiateObjects("Prefabs/2_BandItems/3_BandDetail/", "123_1_BandDetailModal", gameObject.transform.parent.gameObject);
        obj.GetComponent<CreateDetailModal>().SetActive(myBandAtlas, charaList, OnCloseDetailModal);
    }
    private void OnCloseDetailModal() {
    }
}
