// Stand-in for the Unity engine's social-platform namespace: the game imports it and uses none of
// its members.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
