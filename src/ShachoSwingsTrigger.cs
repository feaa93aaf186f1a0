/*
 * Spawns a fixed pool of ShachoSwings effects and starts them one at a time. Start builds
 * shachoSwingsObjectCount inactive instances under this object, each with its own numbered texture
 * from Resources. Update starts the next one each time more than makeInterval seconds pass, until
 * all have started. makeObjectCount is never reset here, so each instance starts once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シャチョースウィングスの発動トリガー.
/// </summary>
public class ShachoSwingsTrigger : common_Controller
{
    public const string PREFAB_SHACHO_SWINGS = "ShachoSwings";
    /// <summary>
    /// シャチョースウィングスが使用するプレハブの場所（アニメ☆オン第二クール用）.
    /// </summary>
    public const string PREFAB_ADD_201505FIRST_PATH = "Animation/201505First/";

    /// <summary>
    /// シャチョースウィングスの使用する画像が存在するパス.
    /// </summary>
    public string textureShachoImagePath;

    /// <summary>
    /// シャチョースウィングスの使用する画像の名称.
    /// </summary>
    public const string SWINGS_SHACHO_VARIATION_IMAGE_PATH = "Images/Event/201505First/";
    /// <summary>
    /// Followed by a two-digit number per instance; for example, instance 3 loads "BShacho03".
    /// </summary>
    public const string SWINGS_SHACHO_TEXTURE_NAME = "BShacho";
    
    /// <summary>
    /// シャチョースウィングスの拡大幅の最大値.
    /// </summary>
    public float shachoSwingsScaleDifference;
    /// <summary>
    /// シャチョースウィングスの座標幅の最大値.
    /// </summary>
    public float shachoSwingsPositionDifference;

    /// <summary>
    /// シャチョースウィングスのオブジェクトリスト.
    /// </summary>
    private List<Event09_ShachoSwings> shachoSwingsObjectList;
    /// <summary>
    /// シャチョースウィングス生成間隔カウント.
    /// </summary>
    private float makeTimer = 0.0f;
    /// <summary>
    /// シャチョースウィングス生成個数.
    /// </summary>
    private int makeObjectCount = 0;
    /// <summary>
    /// シャチョースウィングスの生成間隔.
    /// </summary>
    private float makeInterval = 1.0f;
    /// <summary>
    /// シャチョースウィングスの最大数.
    /// </summary>
    private int shachoSwingsObjectCount = 5;

    private void Start()
    {
        SetActive();
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    private void SetActive()
    {
        // Builds the pool only once, even if SetActive runs again.
        if (shachoSwingsObjectList == null)
        {
            shachoSwingsObjectList = new List<Event09_ShachoSwings>();
            for (int cnt = 1; cnt <= shachoSwingsObjectCount; cnt++)
            {
                GameObject shachoObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event09/" + PREFAB_ADD_201505FIRST_PATH,
                                                             PREFAB_SHACHO_SWINGS, 
                                                             gameObject);

                Event09_ShachoSwings swing = shachoObject.GetComponent<Event09_ShachoSwings>();
                // For example, instance 3 is named "ShachoSwings_03".
                shachoObject.name = PREFAB_SHACHO_SWINGS + "_" + cnt.ToString().PadLeft(2, '0');
                shachoObject.SetActive(false);

                //シャチョー画像の作成.
                Texture2D mainTexture = Resources.Load(SWINGS_SHACHO_VARIATION_IMAGE_PATH + SWINGS_SHACHO_TEXTURE_NAME + cnt.ToString().PadLeft(2, '0')) as Texture2D;
                swing.setShachoTexture(mainTexture);
                
                shachoSwingsObjectList.Add(swing);
            }
        }
    }

    private void Update()
    {

        if (shachoSwingsObjectList != null)
        {
            // With a 1-second interval, the first instance starts just after 1 second and the
            // fifth about 5 seconds after the pool is ready.
            makeTimer += Time.deltaTime;

            if (makeTimer > makeInterval && makeObjectCount < shachoSwingsObjectCount)
            {
                // Resetting to zero discards overshoot, so a long frame starts at most one
                // instance.
                makeTimer = 0.0f;

                //オブジェクトを拾ってくる.
                Event09_ShachoSwings shachoObject = null;
                // makeObjectCount is both the count and the list index, so instances start in list
                // order.
                shachoObject = shachoSwingsObjectList[makeObjectCount];


                //オブジェクトが取得出来てたらスウィングスさせる.
                if (shachoObject != null)
                {
                    SetShachoSwingsObject(shachoObject);

                    makeObjectCount++;
                }
            }
        }
    }

    /// <summary>
    /// シャチョースウィングスの設定.
    /// </summary>
    /// <param name="in_shachoObject">SWINGSオブジェククト.</param>
    private void SetShachoSwingsObject(Event09_ShachoSwings in_shachoObject)
    {
        //シャチョースウィングスを行う.
        Vector3 scalePos = new Vector3(1.0f, 1.0f, 1.0f);
        // Every instance gets scale 1 and local position (400, 400, 0).
        Vector3 position = new Vector3(400.0f, 400.0f, 0.0f);
        in_shachoObject.startShachoSwingAnimation(scalePos, position);
    }
}
