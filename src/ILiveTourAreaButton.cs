/// <summary>
/// Two callbacks that each receive a LiveTourAreaInfo, one for selecting an area and one for
/// focusing its spot icon.
/// </summary>
public interface ILiveTourAreaButton {

    void OnSelectArea(LiveTourAreaInfo in_areaInfo);

    void OnSelectAreaSpotIconFocus(LiveTourAreaInfo in_areaInfo);
}
