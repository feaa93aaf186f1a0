/*
 * Shared constants of the screens and server calls.
 */
public static class Def
{
	/// <summary>
	/// What checkReTry does when the user gives up: TITLE goes back to the title.
	/// </summary>
	public static class CONNECT_STATE
	{
		public const int NONE = 0;
		public const int TITLE = 1;
	}
}
