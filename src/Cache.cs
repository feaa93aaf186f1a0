/// <summary>
/// Static shortcuts that return the shared master, system and user data pack instances.
/// </summary>
public static class Cache
{
	public static MasterDataPack mst
	{
		get { return MasterDataPack.instance; }
	}
	public static SystemDataPack sys
	{
		get { return SystemDataPack.instance; }
	}
	public static UserDataPack user
	{
		get { return UserDataPack.instance; }
	}
}
