// Stands in for the Google Play Games plug-in's PlayGamesPlatform: a social platform that signs the
// local user in, keeps each achievement's progress and each leaderboard's best score, and prints them
// when its screens are asked for. Its state lasts until Host.Reset.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// Unlike the plug-in, nothing reaches the Play Games services: both reports call back true at
	/// once, and loading achievements gives only those reported to this instance.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;

		public static bool DebugLogEnabled { get; set; }

		static PlayGamesPlatform ()
		{
			Host.Resetting += () => {
				if (Social.Active == sInstance)
					Social.Active = null;
				sInstance = null;
				DebugLogEnabled = false;
			};
		}

		public static PlayGamesPlatform Instance {
			get {
				if (sInstance == null)
					sInstance = new PlayGamesPlatform ();
				return sInstance;
			}
		}

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			Log ("activated");
			return Instance;
		}

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser ();
		readonly Dictionary<string, double> progress = new Dictionary<string, double> ();
		readonly Dictionary<string, long> bestScores = new Dictionary<string, long> ();

		public ILocalUser localUser {
			get { return user; }
		}

		public void ReportProgress (string achievementID, double percent, Action<bool> callback)
		{
			double kept;
			if (!progress.TryGetValue (achievementID, out kept) || percent > kept)
				progress[achievementID] = percent;
			Log ("progress " + achievementID + " " + Format (percent) + "%");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long kept;
			if (!bestScores.TryGetValue (board, out kept) || score > kept)
				bestScores[board] = score;
			Log ("score " + score + " to " + board);
			callback (true);
		}

		public void LoadAchievements (Action<IAchievement[]> callback)
		{
			List<IAchievement> list = new List<IAchievement> ();
			foreach (KeyValuePair<string, double> entry in progress)
				list.Add (new PlayGamesAchievement { id = entry.Key, percentCompleted = entry.Value });
			callback (list.ToArray ());
		}

		public void LoadAchievementDescriptions (Action<IAchievementDescription[]> callback)
		{
			List<IAchievementDescription> list = new List<IAchievementDescription> ();
			foreach (string id in progress.Keys)
				list.Add (new PlayGamesAchievementDescription { id = id });
			callback (list.ToArray ());
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log ("Play Games achievements: " + progress.Count);
			foreach (KeyValuePair<string, double> entry in progress)
				Debug.Log ("  " + entry.Key + " " + Format (entry.Value) + "%");
		}

		public void ShowLeaderboardUI ()
		{
			Debug.Log ("Play Games leaderboards: " + bestScores.Count);
			foreach (KeyValuePair<string, long> entry in bestScores)
				Debug.Log ("  " + entry.Key + " " + entry.Value);
		}

		internal static void Log (string message)
		{
			if (DebugLogEnabled)
				Debug.Log ("[Play Games] " + message);
		}

		static string Format (double value)
		{
			return value.ToString (CultureInfo.InvariantCulture);
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public string userName {
			get { return authenticated ? "Player" : string.Empty; }
		}

		public string id {
			get { return authenticated ? "player" : string.Empty; }
		}

		public void Authenticate (Action<bool> callback)
		{
			// The plug-in's sign-in can fail or be cancelled; here it always succeeds, and the
			// user is always named Player.
			authenticated = true;
			PlayGamesPlatform.Log ("signed in as " + userName);
			callback (true);
		}
	}

	public class PlayGamesAchievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }

		public bool completed {
			get { return percentCompleted >= 100; }
		}
	}

	public class PlayGamesAchievementDescription : IAchievementDescription
	{
		public string id { get; set; }
	}
}
