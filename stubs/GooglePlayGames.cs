// Stand-in for the Google Play Games plugin: activation prints one line; sign-in goes through
// the Social stand-in. The multiplayer types are only named by the delegates.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate() { Console.WriteLine("PlayGamesPlatform.Activate"); }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
