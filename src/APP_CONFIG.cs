/*
 * Build settings of the app.
 */
public static class APP_CONFIG
{
	/// <summary>
	/// Runs ThreadMonoManager's jobs on a worker thread.
	/// </summary>
	public static bool IS_USE_THREAD = true;

	public static class SECURITY
	{
		/// <summary>
		/// Key and IV of the cache files' cipher (Rijndael, 256-bit key and block).
		/// </summary>
		public static readonly UtilSecurity.RijndaelSetting RIJINDAEL_MANAGED = new UtilSecurity.RijndaelSetting("avKLNh34opkJQgcvP0qz3pj5iPdzcwT5", "B84jIjDRrhpalpZMxXmk9QYDiK1eSZiL");
	}
}
