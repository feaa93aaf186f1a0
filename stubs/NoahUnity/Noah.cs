// Stand-in for the Noah ad SDK (NoahUnity): there is no ad service here, so its calls do nothing.
namespace NoahUnity
{
	public class Noah
	{
		public static readonly Noah Instance = new Noah();

		/// <summary>Tells the ad service the user's id.</summary>
		public void SetGUID(string guid) { }
	}
}
