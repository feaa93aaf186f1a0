/*
 * Sort picker modal. setActive paints the current sort button's label yellow and the others white.
 * Each sort button repaints the highlight, passes its SORT_ constant to the calling object's
 * band_Controller_charaSelect.setSortID and hides the modal.
 */
using UnityEngine;

public class band_Controller_SortModal : common_Controller {

	//ソートID
	private const int SORT_ID = 0;
	private const int SORT_RARE = 1;
	private const int SORT_LEVEL = 2;
	private const int SORT_ATT = 3;
	private const int SORT_DEF = 4;
	private const int SORT_HP = 5;

	private GameObject called_obj;

	/// <summary>
	/// Indexed by sort id, so the array order must match SORT_ID through SORT_HP (0 to 5); an array
	/// too short for an id throws on that id.
	/// </summary>
	public Transform[] t_sortButtons;
	// Use this for initialization
	void Start () {

	}

	//通信終了チェック
	void Update()
	{
		checkEnd();
	}

	public void setActive(int i_sort_id,GameObject obj){
		called_obj = obj;
		onModal_Appear ();

		//一旦全部クリア
		setAllClear();
		t_sortButtons [i_sort_id].FindChild ("Label").GetComponent<UILabel> ().color = Color.yellow;


	}

	private void setAllClear(){
		foreach(Transform i_trans in t_sortButtons){
			i_trans.FindChild("Label").GetComponent<UILabel>().color = Color.white;
		}
	}

	public void onPushSortID()
	{
		onSetSortInfo (SORT_ID);
	}

	public void onPushSortRare(){
		onSetSortInfo (SORT_RARE);
	}

	public void onPushSortLevel(){
		onSetSortInfo (SORT_LEVEL);
	}

	public void onPushSortAtt(){
		onSetSortInfo (SORT_ATT);
	}

	public void onPushSortDef(){
		onSetSortInfo (SORT_DEF);
	}

	public void onPushSortHp(){
		onSetSortInfo (SORT_HP);
	}

	private void onSetSortInfo(int i_sort_id){
		setAllClear();
		t_sortButtons [i_sort_id].FindChild ("Label").GetComponent<UILabel> ().color = Color.yellow;
		called_obj.GetComponent<band_Controller_charaSelect> ().setSortID (i_sort_id);
		onModal_Hide ();
	}

	public void onPushClose()
	{
		onModal_Hide ();
	}
}
