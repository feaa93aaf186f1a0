/*
 * Keeps one shared atlas object whose settings are overwritten from a given atlas on each copy
 * request, destroys it on demand, and scales a size to a fixed width while keeping its aspect
 * ratio.
 */
using UnityEngine;

public static class UtilityImage
{
    /// <summary>
    /// Created on the first CopyAtlas call and reused afterwards, so every call returns the same
    /// UIAtlas and overwrites the previous copy.
    /// </summary>
    static GameObject copyAtlasObject;
    /// <summary>
    ///   <para>
    /// //参照画像をコピー
    /// </para>
    /// </summary>
    public static UIAtlas CopyAtlas(UIAtlas orgAtlas)
    {

        UIAtlas atlas;

        if (copyAtlasObject == null)
        {
            copyAtlasObject = new GameObject("copyAtlas");
            atlas = copyAtlasObject.AddComponent<UIAtlas>();
        }
        else
        {
            atlas = copyAtlasObject.GetComponent<UIAtlas>();
        }


        Messages.DebugLog("1");
        atlas.spriteMaterial = orgAtlas.spriteMaterial;
        Messages.DebugLog("2");
        atlas.spriteList = orgAtlas.spriteList;
        Messages.DebugLog("3");
        atlas.coordinates = orgAtlas.coordinates;
        Messages.DebugLog("4");
        atlas.pixelSize = orgAtlas.pixelSize;
        Messages.DebugLog("6");
        return atlas;
    }

    public static void UnloadCoplyAtlas()
    {
        if (copyAtlasObject != null)
        {
            GameObject.Destroy(copyAtlasObject);
        }

    }

    /// <summary>
    ///   <para>
    /// 横にあわせる
    /// </para>
    /// </summary>
    public static Vector2 FixSizeWide(Vector2 sourceSize, float fixSize)
    {
        Vector2 pReturn = new Vector2(sourceSize.x, sourceSize.y);
        // Source (200,100) with fixSize 50 gives a rate of 0.25 and a result of (50,25); a zero
        // width makes the rate infinite or NaN.
        float expansionRate = fixSize / sourceSize.x;
        pReturn.x = fixSize;
        pReturn.y = pReturn.y * expansionRate;

        return pReturn;
    }
}
