/*
 * A material the user holds for the factory event (user_material_list).
 */
public class FactoryMaterialItemData
{
	public FactoryMaterialItemData(AppData in_data)
	{
	}
}
