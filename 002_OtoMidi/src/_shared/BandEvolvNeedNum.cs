/// <summary>
/// One item that an evolution needs: the number needed and the number the user has.
/// </summary>
public class BandEvolvNeedNum : common_Controller
{
	public UILabel needLabel;
	public UILabel havingLabel;

	public void SetActive(NeedEvolvItemInfo in_item)
	{
		needLabel.text = in_item.num.ToString();
		havingLabel.text = in_item.having.ToString();
	}
}
