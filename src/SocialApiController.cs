/*
 * Connects to Google Play Games through Unity's Social API. Awake keeps the object across scene
 * loads, activates the Play Games platform (with its debug log in debug builds) and starts
 * sign-in. On success, the callback requests achievements and their descriptions, which are only
 * logged in debug builds. The public methods pass progress, scores and UI requests on to Social,
 * and the callbacks here ignore the result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialApiController : MonoBehaviour {
        private void Awake() {
            // Surviving scene loads lets one sign-in serve every level.
            DontDestroyOnLoad(gameObject);
            if (Debug.isDebugBuild) {
                GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            }
            // Activate must run before Authenticate so that the Social calls are routed to Play
            // Games.
            GooglePlayGames.PlayGamesPlatform.Activate();

            Social.localUser.Authenticate(ProcessAuthentication);
        }

        void ProcessAuthentication(bool success) {
            if (success) {
                if (Debug.isDebugBuild) {
                    Debug.Log("Authenticated, checking achievements");
                }

                // Request loaded achievements, and register a callback for processing them
                Social.LoadAchievements(ProcessLoadedAchievements);
                Social.LoadAchievementDescriptions(ProcessLoadedAchievementDescriptions);
            }
            else if (Debug.isDebugBuild) {
                Debug.Log("Failed to authenticate");
            }
        }

        void ProcessLoadedAchievements (IAchievement[] achievements) {
            if (Debug.isDebugBuild) {
                if (achievements.Length == 0) {
                    Debug.Log("Achievements found");
                }
                else {
                    Debug.Log("Got " + achievements.Length + " achievements");
                }
        }
        }

        void ProcessLoadedAchievementDescriptions (IAchievementDescription[] descriptions) {
            if (Debug.isDebugBuild) {
                if (descriptions.Length == 0) {
                    Debug.Log("Error: no descriptions found");
                }
                else {
                    Debug.Log("Got " + descriptions.Length + " achievements");
                }
            }
        }

        /// <summary>
        /// progress is a percentage; GameRulesStory passes 100 to complete an achievement.
        /// </summary>
        public void SetAchievementProgress(string id, double progress) {
            Social.ReportProgress(id, progress, (bool success) => {});
        }

        public void SendScore(string id, long score) {
        Social.ReportScore(score, id, (bool success) => { });
        }

        public void OpenLeaderboardScreen() {
			Social.ShowLeaderboardUI();
        }

	public void OpenAchievementScreen() {
		Social.ShowAchievementsUI();
	}

}
