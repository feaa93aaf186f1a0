/*
 * One swinging-image effect. setShachoTexture stores the texture in advance.
 * startShachoSwingAnimation applies a scale and a position to two separate control objects,
 * activates the object and swaps in the stored texture. Voice clips can be played by index.
 */
using UnityEngine;

/// <summary>
/// シャチョースウィングス エフェクトクラス.
/// </summary>
public class Event09_ShachoSwings : common_Controller
{
    public new const string PREFAB_NAME = "ShachoSwings";
    public const string PREFAB_ADD_PATH = "Animation/201505First/";
    /// <summary>
    /// シャチョースウィングスの座標制御オブジェクト.
    /// </summary>
    public GameObject shachoPositionControllObject;
    /// <summary>
    /// シャチョースウィングスのスケール制御オブジェクト.
    /// </summary>
    public GameObject shachoScaleControllObject;
    /// <summary>
    /// シャチョースウィングスの表示画像.
    /// </summary>
    public UITexture textureShachoImage;
    /// <summary>
    /// シャチョースウィングスの表示画像(変更時用).
    /// </summary>
    public Texture2D textureChangeShachoImage;
    /// <summary>
    /// イベントスウィングス演出専用ボイス
    /// </summary>
    public AudioClip[] effectSeArray;

    public void startShachoSwingAnimation(Vector3 in_scaleObject, Vector3 in_positionObject)
    {
        shachoScaleControllObject.transform.localScale = in_scaleObject;
        shachoPositionControllObject.transform.localPosition = in_positionObject;
        // The object is activated before the stored texture is applied and resized.
        gameObject.SetActive(true);
        textureShachoImage.mainTexture = textureChangeShachoImage;
        textureShachoImage.MakePixelPerfect();
    }

    /// <summary>
    /// 使用するシャチョーの画像をセットする.
    /// </summary>
    /// <param name="img"></param>
    public void setShachoTexture(Texture2D img)
    {
        textureChangeShachoImage = img;
    }

    /// <summary>
    /// 演出専用ボイス再生.
    /// </summary>
    /// <param name="seIndex">配列での何番目のサウンドをPlayするか.</param>
    public void OnPlaySeShachoSwings(int in_seIndex)
    {
        // An index at or past the array length plays nothing.
        if (effectSeArray != null && in_seIndex < effectSeArray.Length)
        {
            playSE(effectSeArray[in_seIndex]);
        }
    }
}
