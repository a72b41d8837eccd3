// Stand-in for the Unity engine: the Social API and UnityEngine.SocialPlatforms. The default platform is in memory:
// sign-in succeeds; once signed in, achievement progress and scores are kept; callbacks are answered at once.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get
			{
				// With no platform set, this stub always falls back to the in-memory Local
				// platform, whereas Unity picks a default by build platform, such as Game Center
				// on iOS.
				if (active == null)
					active = new Local();
				return active;
			}
			set { active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		internal static void Reset()
		{
			active = null;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowLeaderboardUI();
	}

	// The in-memory platform (Unity's own fallback platform is also named Local).
	public class Local : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
		}

		LocalUser user = new LocalUser();

		// Stand-in hooks for tests: progress by achievement id, best score by board, leaderboard UI openings.
		public Dictionary<string, double> Progress = new Dictionary<string, double>();
		public Dictionary<string, long> Scores = new Dictionary<string, long>();
		public int LeaderboardShown;

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}
			double old;
			if (!Progress.TryGetValue(achievementID, out old) || progress > old)
				Progress[achievementID] = progress;
			if (callback != null)
				callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}
			long old;
			if (!Scores.TryGetValue(board, out old) || score > old)
				Scores[board] = score;
			if (callback != null)
				callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			List<IAchievement> list = new List<IAchievement>();
			foreach (KeyValuePair<string, double> p in Progress)
			{
				Achievement a = new Achievement();
				a.id = p.Key;
				a.percentCompleted = p.Value;
				list.Add(a);
			}
			callback(user.authenticated ? list.ToArray() : new IAchievement[0]);
		}

		public void ShowLeaderboardUI()
		{
			LeaderboardShown++;
			Console.WriteLine("Leaderboard UI");
		}
	}
}
