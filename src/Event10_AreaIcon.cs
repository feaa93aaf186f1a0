/*
 * Event10 area icon that plays the shared extra-area release effect only for open_type 2 areas
 * whose IsPlayAreaEffect(OPEN) is true.
 */
using UnityEngine;

public class Event10_AreaIcon : Event09_AreaIcon
{
    public new const string PREFAB_NAME = "Event10_AreaIcon";

    protected override void PlayEffect()
    {
        var effectName = string.Empty;
        var effectParent = ObjectManager.Instance.MainAnchor;
        Event06_ExtraAreaReleaseBase effect = null;

        if (areaInfo.open_type != 2 || !areaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN)) return;
        effectName = "ExtraAreaRelease_Common";

        GameObject obj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/CommonEffect/", effectName, effectParent);
        effect = obj.GetComponent<ExtraAreaReleaseCommon>();

        // isPlayEffect is set only when the prefab carries an ExtraAreaReleaseCommon component.
        if (effect != null)
        {
            effect.SetActive(OnExtraEffectFinished, eventBannerInfo, eventTypeInfo.event_mode_id);
            isPlayEffect = true;
        }
    }
}
