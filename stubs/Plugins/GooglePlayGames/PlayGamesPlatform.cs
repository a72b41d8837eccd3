// Stand-in for the Google Play Games plug-in's PlayGamesPlatform: Activate() makes it Unity's active Social platform. With no
// Play services here it is the engine's in-memory platform under the Play Games name: sign-in succeeds, achievements and scores
// are kept in memory, and the leaderboard UI prints.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static PlayGamesPlatform Activate()
		{
			// Once per Social platform: activating again keeps what was signed in and reported.
			PlayGamesPlatform platform = Social.Active as PlayGamesPlatform;
			if (platform == null)
			{
				platform = new PlayGamesPlatform();
				Social.Active = platform;
			}
			return platform;
		}
	}
}
