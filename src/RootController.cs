/// <summary>
/// The root of a menu (band, cards, archive, quest, tour …): the screen controller that the menu's
/// panels are put under.
/// </summary>
public class RootController : common_Controller
{
	/// <summary>
	/// A page of the panel: the prefab in_path + in_name made under this controller.
	/// </summary>
	public UnityEngine.GameObject MakeObject(string in_path, string in_name)
	{
		return InstantiateObjects(in_path, in_name, gameObject);
	}

	/// <summary>
	/// Tells the user the item box is full (quest_Controller_ItemCheckModal).
	/// </summary>
	public void check_Call_ItemOverModal()
	{
		InstantiateObjects("Prefabs/1_QuestItems/", "ItemCheckModal", ObjectManager.Instance.MainAnchor).GetComponent<quest_Controller_ItemCheckModal>().setActive();
	}
}
