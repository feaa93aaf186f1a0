// Stand-in for the DOTween tween library: the game imports its namespace and calls none of its
// members.
namespace DG.Tweening
{
	public static class DOTween { }
}
