/*
 * Fills an area button's labels, new and clear icons, and difficulty stars from a NewTourAreaInfo.
 * It forwards a selection back to the receiver passed to SetActive. SetActive must run before
 * OnSelectArea, which reads the stored receiver and area.
 */
using UnityEngine;

public class NewTourAreaButton : common_Controller
{
	/// <summary>
	/// 共通のプレハブを指定する
	/// </summary>
	public const string  PREFAB_NAME = "NewTourAreaButton";

	/// <summary>
	/// 設定するオブジェクト
	/// </summary>
	public GameObject objectTutorialFocus;
	public GameObject objectNewIcon;
	public GameObject objectClearIcon;
	public UILabel    labelAreaName;
	public UILabel    labelEpisodeTitle;
	public GameObject[] objectDifficultyStars;
	public BoxCollider colliderButton;
	
	/// <summary>
	/// アクティブ
	/// </summary>
	/// <param name="in_eventReceiver"></param>
	/// <param name="in_areaInfo"></param>
	public void SetActive (INewTourAreaButton in_eventReceiver, NewTourAreaInfo in_areaInfo, bool in_isTutorial = false)
	{
		eventReceiver = in_eventReceiver;
		areaInfo = in_areaInfo;

		labelAreaName.text    = areaInfo.tour_area_name;
		labelEpisodeTitle.text  = "『" + areaInfo.tour_area_text + "』";
		
		objectNewIcon.SetActive(areaInfo.isNew);
		objectClearIcon.SetActive(areaInfo.isCleard);

		// Lights one star per difficulty level, capped by the number of star objects: difficulty 3
		// with five stars lights the first three. This method only switches stars on.
		for( int loop = 0; loop < areaInfo.difficulty_id && loop < objectDifficultyStars.Length; loop ++ ) {
			objectDifficultyStars[ loop ].SetActive( true );
		}

		if (in_isTutorial) {
			if (objectTutorialFocus != null) {
				objectTutorialFocus.SetActive(true);
			}

			Utility.NguiAddDepth(this.transform, 10);
		}
	}

	void OnSelectArea() {
		eventReceiver.OnSelectArea( areaInfo );
	}





	#region Private Member
	

	INewTourAreaButton eventReceiver;
	NewTourAreaInfo    areaInfo;
	#endregion
}
