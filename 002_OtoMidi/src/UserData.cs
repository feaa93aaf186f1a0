/*
 * The signed-in user's state kept for the whole session.
 */
using System;
using System.Collections.Generic;

public static class UserData
{
	/// <summary>
	/// Server time minus device time; add it to DateTime.Now for the server's clock.
	/// </summary>
	public static TimeSpan server_date_diff = TimeSpan.Zero;

	/// <summary>
	/// Loading tips already shown, so the next pick skips them until all have been shown.
	/// </summary>
	public static List<int> listLATOverlapCheck = new List<int>();
	public static int cntLoadingAndTips;

	public static bool facebook_getToken;
}
