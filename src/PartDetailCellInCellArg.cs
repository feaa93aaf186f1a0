/// <summary>
/// A list row of two cells: the top row (icon and name) and the row under it (description).
/// </summary>
public class PartDetailCellInCellArg
{
	public enum TEMPLATE_TYPE
	{
		POP_IN_MODAL_LIST,
	}

	public PartDetailCellArg topRowCellArg = new PartDetailCellArg();
	public PartDetailCellArg underRowCellArg = new PartDetailCellArg();

	public void SetTemplateSetting(TEMPLATE_TYPE in_type)
	{
		topRowCellArg.SetTemplateSetting(PartDetailCellArg.TEMPLATE_TYPE.ROW_TYPE01);
		underRowCellArg.SetTemplateSetting(PartDetailCellArg.TEMPLATE_TYPE.ROW_TYPE01);
		underRowCellArg.posMainText += new UnityEngine.Vector3(0f, -28f, 0f);
	}
}
