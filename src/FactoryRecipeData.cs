/*
 * A recipe of the factory event (factory_item_list): the item it makes, by factory_item_id.
 */
public class FactoryRecipeData
{
	public int factory_item_id { get; private set; }

	public FactoryRecipeData(AppData in_data)
	{
		factory_item_id = (int)in_data["factory_item_id"];
	}
}
