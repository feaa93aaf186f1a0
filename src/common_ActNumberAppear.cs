using UnityEngine;

/// <summary>
/// The number of a label (on the same object) that counts up to its number; when it gets there
/// it tells the object given ("DisplayEND"). skipDisplay shows the number at once.
/// </summary>
public class common_ActNumberAppear : MonoBehaviour
{
	const float COUNT_TIME = 1f;

	int number;
	float keika_time;
	bool act_flg;
	GameObject end_obj;

	public void setActive(int in_number)
	{
		setActive(in_number, null);
	}

	public void setActive(int in_number, GameObject in_endObj)
	{
		number = in_number;
		end_obj = in_endObj;
		keika_time = 0f;
		act_flg = true;
		GetComponent<UILabel>().text = "0";
	}

	public void skipDisplay()
	{
		act_flg = false;
		GetComponent<UILabel>().text = number.ToString();
	}

	void Update()
	{
		if (!act_flg) return;
		keika_time += Time.deltaTime;
		if (keika_time < COUNT_TIME) {
			GetComponent<UILabel>().text = ((int)(number * keika_time / COUNT_TIME)).ToString();
			return;
		}
		skipDisplay();
		if (end_obj != null) end_obj.SendMessage("DisplayEND");
	}
}
