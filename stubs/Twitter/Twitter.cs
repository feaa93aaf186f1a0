// Stand-in for the Twitter sign-in and posting plug-in: no account here, so no user is signed in, a
// sign-in always fails and nothing is posted.
using System;
using UnityEngine;

public static class Twitter
{
	public static bool IsSignedIn { get { return false; } }

	public static void SignIn(Action<bool> in_done)
	{
		Debug.Log("Twitter: sign-in (not signed in)");
		in_done(false);
	}

	public static void Post(string in_text)
	{
		Debug.Log("Twitter: post (not signed in)");
	}
}
