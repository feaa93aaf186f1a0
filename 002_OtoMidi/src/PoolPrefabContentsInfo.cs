/// <summary>
/// One entry of a pooled prefab list (see IPoolPrefabStratage): the data a pooled prefab shows.
/// </summary>
public class PoolPrefabContentsInfo
{
}
