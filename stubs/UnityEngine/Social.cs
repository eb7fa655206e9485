// Stand-in for the sign-in service behind the Unity engine's Social API (Google Play Games
// here). There is no account on this machine: sign-in fails unless a test's own call sets
// LocalUser.signInSucceeds. Each call prints one line.
using System;

namespace UnityEngine
{
	public class LocalUser
	{
		public static bool signInSucceeds;
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = signInSucceeds;
			Console.WriteLine("Social.localUser.Authenticate: " + (authenticated ? "signed in" : "failed"));
			callback(authenticated);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() { Console.WriteLine("Social.ShowLeaderboardUI"); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Social.ReportScore: " + score + " to " + board);
			callback(localUser.authenticated);
		}
	}
}
