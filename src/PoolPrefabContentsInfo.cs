/// <summary>
/// One entry of a pooled prefab list (see IPoolPrefabStratage): the data a pooled prefab shows,
/// its place in the list and the row showing it (null while it is off the visible area).
/// </summary>
public class PoolPrefabContentsInfo
{
	public object data;
	public int index;
	public PrefabBehaviour prefabComponent;
}
