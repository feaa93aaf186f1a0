/*
 * Callbacks that receive either a selected TourSpot with its zoom scale and position, or an
 * integer band id.
 */
using UnityEngine;

public interface ILiveTourSpotSelect
{

    void OnSelectSpot(TourSpot in_spotInfo, float in_zoomScale, Vector2 in_zoomPosition);

    void OnSelectAreaBand(int in_bandId);
}
