/*
 * Pans and zooms a UI map to a named area with NGUI tweens, and shows only the map pieces whose
 * names match. StartMapScroll and AreaDecisionMove both find the target through GetMapData, then
 * set from and to on the shared tweenPosition and tweenScale before starting them on baseMap.
 * AreaDecisionMove also reports completion to a receiver by method name.
 */
using UnityEngine;

public class TourMapController : MonoBehaviour {
    public MapData[] mapObjectList;
    public Transform baseMap;
    public TweenPosition tweenPosition;
    public TweenScale tweenScale;
    public Vector3 maxScale = Vector3.one;
    public GameObject debug_MapScrollButtons;

    Vector3 toScale = Vector3.zero;
    MapData nextMap;
    MapData decideMap;

    public void ChangeMapScrollButton(bool active_flg)
    {
        debug_MapScrollButtons.SetActive(active_flg);
    }

    public void StartMapScroll(string area_name)
    {
        nextMap = GetMapData(area_name);
        if (nextMap != null)
        {
            float scale = nextMap.myScale;
            Vector3 toPos = nextMap.area_trans.localPosition;
            // The position is scaled by the area's zoom, shifted by addPosY and negated below.
            // Example: local (100, 50, 0), myScale 2 and addPosY 10 give to = (-200, -110, 0).
            toPos = new Vector3(toPos.x * scale, toPos.y * scale, toPos.z * scale);
            toPos = new Vector3(toPos.x, toPos.y + nextMap.addPosY, toPos.z);
            toScale = new Vector3(nextMap.myScale, nextMap.myScale);

            //fromto反映
            tweenPosition.from = baseMap.localPosition;
            tweenPosition.to = -toPos;
            tweenPosition.duration = 0.15f;

            //fromto反映
            tweenScale.from = baseMap.localScale;
            tweenScale.to = toScale;
            tweenScale.duration = 0.15f;

            //両方開始
            UITweener.Begin<TweenPosition>(baseMap.gameObject, tweenPosition.duration);
            UITweener.Begin<TweenScale>(baseMap.gameObject, tweenScale.duration);
        }
    }

    //decide以外は基本引数の関数をそのまま使ってください
    public void AreaDecisionMove(string area_name, bool isMoveFlg, GameObject receiver, string func_name)
    {
        decideMap = GetMapData(area_name);
        if (decideMap != null)
        {
            //3倍
            float scale = 3f;            
            // Zoom is fixed at 3, and this map's own y position is also added below. Example:
            // local (20, -10, 0), addPosY 5 and transform y 30 give to = (-60, -5, 0).
            Vector3 toPos = new Vector3(decideMap.area_trans.localPosition.x * scale, decideMap.area_trans.localPosition.y * scale, decideMap.area_trans.localPosition.z * scale);
            toPos = new Vector3(toPos.x, toPos.y + decideMap.addPosY, toPos.z);
            toScale = new Vector3(scale, scale);

            //大元をfromにする
            tweenPosition.from = baseMap.localPosition;
            //決定マップへ移動
            toPos = new Vector3(toPos.x, toPos.y + transform.localPosition.y, toPos.z);
            tweenPosition.to = -toPos;
            tweenPosition.duration = 0.1f;
            
            tweenScale.from = baseMap.localScale;
            tweenScale.to = toScale;
            tweenScale.duration = 0.1f;

            //両方開始
            UITweener.Begin<TweenPosition>(baseMap.gameObject, tweenPosition.duration);
            UITweener.Begin<TweenScale>(baseMap.gameObject, tweenScale.duration);

            // The receiver's method is called by name when the scale tween ends.
            tweenScale.eventReceiver = receiver;
            tweenScale.callWhenFinished = func_name;
        }
        else
        {
            // With no matching map the receiver is called at once, so the caller's flow still
            // continues.
            receiver.SendMessage(func_name);
        }
    }

    /// <summary>
    /// Shows a piece if any of its names is "ALL MAP" or occurs inside area_name, hides the others,
    /// and returns the last matching piece, or null if none matches. Example: area_name "East Gate"
    /// matches a piece named "Gate". Each lookup therefore also redraws which pieces are visible.
    /// </summary>
    public MapData GetMapData(string area_name)
    {
        bool isVisible = true;
        bool isHide = false;
        bool tmpFlg = false;
        MapData retMap = null;
        foreach (MapData map in mapObjectList){
            tmpFlg = false;
            for (int i = 0; i < map.area_name.Length; i++)
            {
                if (map.area_name[i] == "ALL MAP")
                {
                    tmpFlg = true;
                }
                else
                {
                    if (area_name.Contains(map.area_name[i]))
                    {
                        tmpFlg |= isVisible;
                        retMap = map;
                    }
                    else
                    {
                        tmpFlg |= isHide;
                    }
                }
            }
            map.gameObject.SetActive(tmpFlg);
        }
        return retMap;
    }
}
