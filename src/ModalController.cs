/*
 * A modal window of the room and avatar screens: SetActive shows it over the menu, with the back
 * key closing it; HideModal closes it.
 */
public class ModalController : PrefabBehaviour
{
	public virtual void SetActive()
	{
		androidCallback = HideModal;
		onModal_Appear();
	}

	public virtual void HideModal()
	{
		onModal_Hide();
	}
}
