/*
 * Shared behaviour for area pages: the icons follow the area's open and clear flags, the images
 * load back first and then door, and the door tween plays on request.
 */
using UnityEngine;

public class Event04_AreaSliderEntityBase : FloorEventAreaSliderEntity
{
	public GameObject objectInRoom;
	public GameObject objectAreaClearIcon;

	public TweenScale tweenScale;
	public UITexture textureBack;
	public UITexture textureDoor;
	public TweenPosition doorAnimation;

	protected void SetIcon()
	{
		objectInRoom.SetActive( eventAreaInfo.isOpen );
		objectAreaClearIcon.SetActive( eventAreaInfo.isClear );
	}

	/// <summary>
	/// Tracks which image the next setImageData call is for; the door is requested only after the
	/// back image arrives, so the two requests never overlap.
	/// </summary>
	private int getResourceStatus = 0;
	
	private const int STATE_BACK = 1;
	private const int STATE_DOOR = 2;
	
	protected void GetBaseBackground()
	{
		getResourceStatus = STATE_BACK;
		string imgName = "area_back_" + eventAreaInfo.event_area_id.ToString() + ".png";
		getImageData( eventBannerInfo.GetFilePath() , imgName , eventBannerInfo.version_id );
	}

	public override void setImageData ( Texture2D img )
	{
		if( getResourceStatus == STATE_BACK )
		{
			textureBack.mainTexture = img;
			textureBack.MakePixelPerfect();

			getResourceStatus = STATE_DOOR;
			string imgName = "area_door_" + eventAreaInfo.event_area_id.ToString() + ".png";
			getImageData( eventBannerInfo.GetFilePath() , imgName , eventBannerInfo.version_id );
		}
		else if( getResourceStatus == STATE_DOOR )
		{
			textureDoor.mainTexture = img;
			textureDoor.MakePixelPerfect();

			// Once both images are in, the entity size is recalculated and the slider re-lays out
			// and redraws its current page.
			CalcSize();
			slider.Reposition();
			slider.DisplayCurrentPage();
		}
	}

	public void OpenDoorAnimation()
	{
		doorAnimation.enabled = true;
		if( tweenScale != null )
		{
			tweenScale.enabled = true;
		}
	}

}
