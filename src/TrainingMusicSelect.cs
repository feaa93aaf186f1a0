/*
 * Lets the player pick a training song for a chosen band and studio. SetActive stores the inputs
 * and requests the jacket atlas bundle, and setAssetsData builds one button per entry of the given
 * music list using that atlas. Pressing a button remembers the song and asks for confirmation,
 * showing the studio's soundoll cost. Only OK passes the song on to the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrainingMusicSelect : common_Controller {

    private BandInfo myBand;
    private StudioInfo myStudio;
    private MusicInfo myMusic;
    private Dictionary<int, TrainingMusicInfo> musicList;
    private Action<MusicInfo> callbackSelectMusic;

	public Transform t_MusicParent;

    private UIAtlas jacketAtlas;

    public void SetActive(BandInfo band, StudioInfo studio, Dictionary<int, TrainingMusicInfo> musicList, Action<MusicInfo> callback) {
        myBand = band;
        myStudio = studio;
        this.musicList = musicList;
        callbackSelectMusic = callback;
        getAssetsData("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
    }

    public override void setAssetsData(AssetBundle i_asset)
    {
        GameObject jacket_atlas = (GameObject)i_asset.Load("icons_Jacket");
        this.jacketAtlas = jacket_atlas.GetComponent<UIAtlas>();
        // The atlas material's shader is replaced with one loaded from Resources before any button
        // uses the atlas.
        this.jacketAtlas.spriteMaterial.shader = (Shader)Resources.Load("Shader/TransparentColored");

        CreateMusicItems();
    }

    private void CreateMusicItems() {

        int musicIndex = 0;
        foreach(var data in musicList) {
            TrainingMusicInfo trainingInfo = data.Value;
            // Each training entry is looked up in MusicData.musicList by music_id. A music_id
            // missing from that dictionary makes the indexer throw KeyNotFoundException.
            MusicInfo musicInfo = MusicData.musicList[ data.Value.music_id ];
            GameObject obj = InstantiateObjects("Prefabs/2_BandItems/1_Training/", "13_1_MusicButton", t_MusicParent.gameObject);
            obj.GetComponent<CreateMusicButton>().SetActive(musicIndex, jacketAtlas, musicInfo, data.Value.max_difficult , OnPushMusicButton);
            musicIndex ++;
        }
        StartCoroutine(wait_reposition(t_MusicParent.gameObject));
    }

    private void OnPushMusicButton(MusicInfo music) {
        myMusic = music;
        popOKCancelWindow(string.Format("サウンドルを{0}支払ってトレーニングを行います。\nよろしいですか？", myStudio.needSoundoll));
    }

//// CallBack
    public override void recvOK_Message() {
        // myMusic is set in OnPushMusicButton before the confirmation opens, so OK reports the
        // most recently pressed song.
        callbackSelectMusic(myMusic);
    }
    public override void recvNG_Message() {
    }
}
