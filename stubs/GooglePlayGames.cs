// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi), a
// sign-in service these machines can't reach: the local player signs in at once, and each
// achievement's progress and steps and each leaderboard's best score are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum LeaderboardStart { TopScores, PlayerCentered }

	public enum LeaderboardCollection { Public, Social }

	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

	public class LeaderboardScoreData
	{
		public bool Valid;
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		readonly Dictionary<string, double> progress = new();
		readonly Dictionary<string, int> steps = new();
		readonly Dictionary<string, long> best = new();

		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

		/// <summary>
		/// The configuration is ignored here, unlike the real plug-in, which keeps it for the new
		/// instance.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }
		public string userName { get; private set; }
		public Texture2D image { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			userName = Environment.UserName;
			image = new Texture2D();
			callback(true);
		}

		public void SignOut() => authenticated = false;

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (authenticated)
				progress[achievementID] = Math.Max(value, progress.GetValueOrDefault(achievementID));
			callback(authenticated);
		}

		// An incremental achievement's total is set on the service's console, not known here, so
		// steps alone complete none.
		public void IncrementAchievement(string achievementID, int count, Action<bool> callback)
		{
			if (authenticated)
				steps[achievementID] = steps.GetValueOrDefault(achievementID) + count;
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				best[board] = Math.Max(score, best.GetValueOrDefault(board, long.MinValue));
			callback(authenticated);
		}

		IEnumerable<string> Achievements() => progress.Keys.Union(steps.Keys);

		public void LoadAchievements(Action<IAchievement[]> callback)
			=> callback(authenticated ? Achievements().Select(id => new Achievement { id = id, completed = progress.GetValueOrDefault(id) >= 100 }).ToArray() : new IAchievement[0]);

		public void ShowAchievementsUI()
			=> Debug.Log("Achievements UI, " + Achievements().Count() + " held:" + string.Concat(Achievements().Select(id => " " + id + " " + progress.GetValueOrDefault(id) + "% " + steps.GetValueOrDefault(id) + " steps;")));

		public void ShowLeaderboardUI() => Debug.Log("Leaderboards UI:" + string.Concat(best.Select(b => " " + b.Key + " best " + b.Value + ";")));

		public ILeaderboard CreateLeaderboard() => new Leaderboard { platform = this };

		/// <summary>
		/// Only Valid is filled, with no scores, whatever board, start or row count is asked; the
		/// real plug-in returns the requested page of scores.
		/// </summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
			=> callback(new LeaderboardScoreData { Valid = authenticated });

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public bool completed { get; set; }
		}

		class Leaderboard : ILeaderboard
		{
			internal PlayGamesPlatform platform;

			public string id { get; set; }

			public void LoadScores(Action<bool> callback) => callback(platform.authenticated);
		}
	}
}
