/*
 * Scores a story level and reports the result. init subscribes to the game controller's events and
 * records the first start of the level. Update adds scaled frame time to a running timer, and the
 * pause, death and win handlers pass that timer to the matching menu. On a win, the timer and the
 * special-item flag become a score; the score and any trophy are sent online, the first completion
 * is timed for analytics, and the next scene index is opened.
 */
using UnityEngine;
using System;

internal class GameRulesStory : GameRulesCommon, GameController.IGameEventListener {
    public const float TIME_SCORE_MULTIPLICATOR = 10f;
    public const float TIME_SCORE_MAX = 10000f;
    public const float SPECIAL_ITEM_MULTIPLICATOR = 2f;
    private int score;
    /// <summary>
    /// Seconds of play summed from Time.deltaTime, which is scaled by Time.timeScale, so the timer
    /// stops while that scale is zero.
    /// </summary>
    private float time;
    private DateTime startTime;
    private DateTime endTime;
    private bool specialItemTaken = false;

    protected override void init() {
        base.init();
        // Paired with RemoveListener in destroy, so the controller keeps no reference after this
        // object goes.
        GameController.getInstance().AddListener(this);
        startTime = DateTime.Now;
        // Only the first attempt at a level is stored; restarts find the key and leave it alone.
        SaveStartTime();
    }

    protected override void destroy() {
        base.destroy();
        GameController.getInstance().RemoveListener(this);
    }

    private void Update() {
        time += Time.deltaTime;
    }

    public void OnGameOver(DeathType death) {
        base.OnGameOver(death);
        endTime = DateTime.Now;
        GetGameOverMenu().GetComponent<StoryMenuDeath>().SetTime(time);
    }

    public void OnGameUserPaused() {
        GetPauseMenu()
            .GetComponent<CommonMenuPause>()
            .SetSpecialIconActive(specialItemTaken)
            .SetTime(time);
    }

    public void OnGameWin() {
        endTime = DateTime.Now;
        // The score must be computed here, before the win menu and SendScore read it.
        UpdateScores();
        GetWinMenu()
            .GetComponent<StoryMenuWin>()
            .SetSpecialIconActive(specialItemTaken)
            .SetTime(time)
            .SetScores(score);
        if(specialItemTaken) {
            OnTrophyGained();
        }

        SendScore();
        SaveEndTime();
        // Application.loadedLevel serves as the level number throughout this class, so this
        // unlocks the following scene index.
        ApplicationController.GetInstance().SetLevelOpen(Application.loadedLevel + 1);
    }

    private void UpdateScores() {
        // Example: 100 s gives 10000 - 100*10 = 9000, and with the special item 18000. From 1000 s
        // on, the base is zero or below and is clamped to 0.
        double timeScore = System.Math.Round(TIME_SCORE_MAX - time * TIME_SCORE_MULTIPLICATOR);
        score = (int) ((timeScore >= 0d ? timeScore : 0d) * ((specialItemTaken) ? SPECIAL_ITEM_MULTIPLICATOR : 1));
    }

    public void OnBonusTaken(GameObject obj) {
        specialItemTaken = true;
    }

    private void SendScore() {
        GameSingletons.GetSocialApi().SendScore(GameSocialConstants.LEVEL_LEADERBOARDS[Application.loadedLevel], score);
    }

    private void OnTrophyGained() {
        // Trophy and leaderboard IDs are looked up by scene index, so those tables need an entry
        // for every story level.
        ApplicationController.GetInstance().AddGainedTrophy(GameSocialConstants.LEVEL_TROPHIES[Application.loadedLevel]);
        GameSingletons.GetSocialApi().SetAchievementProgress(GameSocialConstants.LEVEL_TROPHIES[Application.loadedLevel], 100f);

        // The extra achievement is reported when the gained-trophy list holds exactly five
        // entries.
        if (ApplicationController.GetInstance().GetGainedTrophyList().Count == GameSocialConstants.ACHIEVEMENT_TROPHY_COUNT) {
            GameSingletons.GetSocialApi().SetAchievementProgress("CgkItrWN-uMTEAIQDA", 100f);
        }
    }

    private void SaveStartTime() {
        string startKey = string.Format("{0}{1}", "passingstart", Application.loadedLevel);
        if(PlayerPrefs.HasKey(startKey)){
            return;
        }

        PlayerPrefs.SetString(startKey, DateTime.Now.Ticks.ToString());
    }

    private void SaveEndTime() {
        string endKey = string.Format("{0}{1}", "passingend", Application.loadedLevel);
        // Only the first win of a level is timed, so the span runs from the first start across all
        // retries.
        if(PlayerPrefs.HasKey(endKey)) {
            return;
        }

        PlayerPrefs.SetString(endKey, DateTime.Now.Ticks.ToString());
        string startKey = string.Format("{0}{1}", "passingstart", Application.loadedLevel);
        if(PlayerPrefs.HasKey(startKey)) {
            // Ticks are 100-nanosecond units, so the difference converts straight into a TimeSpan.
            long passingTicks = DateTime.Now.Ticks - Int64.Parse(PlayerPrefs.GetString(startKey));
            GoogleAnalytics.instance.LogTimeEvent(string.Format("Level {0} Passing Time", Application.loadedLevel), new TimeSpan(passingTicks));

            // Level 5 also logs the time since level 1 was first started.
            if (Application.loadedLevel == GameTechConstants.LAST_AVAILABLE_STORY_LEVEL_INDEX) {
                string firstLevelStartKey = string.Format("{0}{1}", "passingstart", GameTechConstants.FIRST_STORY_LEVEL_INDEX);
                if (PlayerPrefs.HasKey(firstLevelStartKey)) {
                    long ticksFromFirstLevel = DateTime.Now.Ticks - Int64.Parse(PlayerPrefs.GetString(firstLevelStartKey));
                    GoogleAnalytics.instance.LogTimeEvent(string.Format("Level {0} Passing Time From Start", Application.loadedLevel), new TimeSpan(ticksFromFirstLevel));
                }
            }
        }
    }

}
