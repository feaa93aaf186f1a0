// Stand-in for the Master Audio sound library: the game imports its namespace and calls none of its
// members.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio { }
}
