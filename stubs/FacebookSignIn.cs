// Stand-in for the Facebook sign-in SDK: it never signs anyone in, so sign-ins and session requests end unsuccessful.
using System;
using UnityEngine;

public static class FacebookSignIn
{
	public static bool IsLoggedIn
	{
		get { return false; }
	}

	/// <summary>
	/// Answers with the signed-in user's id, or null when no one signed in.
	/// </summary>
	public static void LogIn(string permissions, Action<string> onComplete)
	{
		StandIn.Device("Facebook sign-in (" + permissions + "): not signed in");
		onComplete(null);
	}

	/// <summary>
	/// A Graph API call, app request or share; without a session it fails.
	/// </summary>
	public static void Request(string request, Action<bool> onComplete)
	{
		StandIn.Device("Facebook " + request + ": not signed in");
		onComplete(false);
	}
}
