// Stands in for Unity's UnityEngine.Social facade and the UnityEngine.SocialPlatforms interfaces it
// routes to (only the members the game calls).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; set; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void LoadAchievements (Action<IAchievement[]> callback);
		void LoadAchievementDescriptions (Action<IAchievementDescription[]> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI ();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Active starts null and holds only what a caller assigns, so every member below throws a
		/// NullReferenceException until a platform is set; Unity's Social.Active instead falls back
		/// to its default platform.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress (achievementID, progress, callback);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}

		public static void LoadAchievements (Action<IAchievement[]> callback)
		{
			Active.LoadAchievements (callback);
		}

		public static void LoadAchievementDescriptions (Action<IAchievementDescription[]> callback)
		{
			Active.LoadAchievementDescriptions (callback);
		}

		public static void ShowAchievementsUI ()
		{
			Active.ShowAchievementsUI ();
		}

		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI ();
		}
	}
}
