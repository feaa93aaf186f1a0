/*
 * Scrolls the tour map to the area named in the inspector when pushed.
 */
using UnityEngine;

public class Debug_AreaMove : MonoBehaviour
{
    public TourMapController parentController;
    public string area_name = string.Empty;

    void OnPushButton()
    {
        parentController.StartMapScroll( area_name );
    }
}
