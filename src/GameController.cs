/*
 * Runs one play session from a lazily created static object: StartGame resumes time, resets input,
 * shows the game GUI and records the start; PlayerPause, PauseOnDeath and PauseOnWin freeze
 * Time.timeScale, switch the GUI and notify every listener; RestartCurrentLevel, NextLevel and
 * GoHome load scenes. PauseGame and ResumeGame keep the pause flag and timeScale in step, and
 * analytics calls record deaths, wins, screens and session length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

class GameController
{
    /// <summary>
    /// Static, so the object and its listener set outlive scene loads.
    /// </summary>
    private static GameController instance = null;
    private DateTime startTime;

    /// <summary>
    /// A set, so a listener added twice is notified once; callbacks must not add or remove
    /// listeners, since the foreach loops would then throw.
    /// </summary>
    private HashSet<IGameEventListener> listeners = new HashSet<IGameEventListener>();
    private bool pause = false;

    private GameController() { }
    
    public static GameController getInstance()
    {
        if (instance == null)
        {
            instance = new GameController();
        }

        return instance;
    }

    //called when user touches 'Play' button
    public void StartGame() 
    {
        // Called first because timeScale stays 0 across the level load after a death or win pause;
        // without it the new level would start frozen.
        ResumeGame();
        CustomInput.Reset();

        GameSingletons.GetGUIController().switchToState(UserGUI.State.Game);
        // DateTime.Now keeps running while timeScale is 0, so the logged session length includes
        // paused time.
        startTime = DateTime.Now;

        ApplicationController.GetInstance().GetMusicController().PlayInGameMusic();
        // GoogleAdMobController sets this when it shows an ad just before a restart, so the
        // reloaded level opens in player pause; clearing it keeps later starts unpaused.
        if (ApplicationController.instance.GamePauseAfterLoad)
        {
            PlayerPause();
            ApplicationController.instance.GamePauseAfterLoad = false;
        }
    }
	
    public void PauseGame()
    {
        Time.timeScale = 0;
        pause = true;
        if (Debug.isDebugBuild)
            Debug.Log("Pausing game");
    }

    public void BonusTaken(GameObject obj)
    {
        foreach (IGameEventListener listener in listeners)
        {
            listener.OnBonusTaken(obj);
        }
    }

    public bool IsPaused()
    {
        return pause;
    }

    public void ResumeGame() 
    {
        if (Debug.isDebugBuild)
            Debug.Log("Resuming game");

        pause = false;
        Time.timeScale = 1;
    }

    public void GoHome()
    {
        GameSingletons.GetGUIController().ShowLoadingPlaceholder();
        Application.LoadLevel(GameTechConstants.MENU_LEVEL_INDEX);
    }

    public void NextLevel()
    {
        // Example: from build index 3 this loads 4; at LAST_STORY_LEVEL_INDEX it does nothing, not
        // even the loading placeholder.
        if (Application.loadedLevel != GameTechConstants.LAST_STORY_LEVEL_INDEX)
        {
            GameSingletons.GetGUIController().ShowLoadingPlaceholder();
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

	//listeners management
    public void AddListener(IGameEventListener listener)
    {
        listeners.Add(listener);
    }

    public void RemoveListener(IGameEventListener listener)
    {
        listeners.Remove(listener);
    }

    public void OnActorKilled(GameObject obj, DeathType type)
    {
        // Example: DeathType Lava on build index 3 logs "Death Lava On Level 3".
        GoogleAnalytics.instance.LogEvent("Death", string.Format("Death {0} On Level {1}", type.ToString(), Application.loadedLevel));

        foreach (IGameEventListener listener in listeners)
        {
            listener.OnActorKilled(obj);
        }
    }

    public void PlayerPause()
    {
        PauseGame();
        GameSingletons.GetGUIController().switchToState(UserGUI.State.UserPause);
        foreach (IGameEventListener listener in listeners)
        {
            listener.OnGameUserPaused();
        }

        GoogleAnalytics.instance.LogScreen("Player Pause");
    }

    public void PlayerResume()
    {
        ResumeGame();
        GameSingletons.GetGUIController().switchToState(UserGUI.State.Game);

        GoogleAnalytics.instance.LogScreen("Player Resume");
    }

    public void PauseOnDeath(DeathType death)
    {
        LogGameSession();
        GoogleAnalytics.instance.LogScreen("Player Died");
        PauseGame();
        GameSingletons.GetGUIController().switchToState(UserGUI.State.GameOverPause);
        foreach (IGameEventListener listener in listeners)
        {
            listener.OnGameOver(death);
        }
    }

    public void PauseOnWin()
    {
        LogGameSession();
        GoogleAnalytics.instance.LogScreen("Player Win");
        GoogleAnalytics.instance.LogEvent("Win", string.Format("Win On Level {0}", Application.loadedLevel));

        ApplicationController.GetInstance().GetMusicController().PlayVictoryMusic();
        PauseGame();
        GameSingletons.GetGUIController().switchToState(UserGUI.State.WinPause);
        foreach (IGameEventListener listener in listeners)
        {
            listener.OnGameWin();
        }
    }

    public void RestartCurrentLevel()
    {
        // The ad controller decides by its own counter whether this restart shows an ad; the
        // reload below happens either way.
        if (!ApplicationController.instance.IsAdRemoved)
        {
            GoogleAdMobController.Instance.ShowInterstitialIfNeed();
        }

        Application.LoadLevel(Application.loadedLevel);
    }

    #region Logging
    private void LogGameSession()
    {
        GoogleAnalytics.instance.LogTimeEvent(string.Format("Game Session Level {0}", Application.loadedLevel), DateTime.Now - startTime);
    }
    #endregion

    // listeners for each game event must implement this interface
    public interface IGameEventListener
    {
        void OnActorKilled(GameObject obj);
        void OnBonusTaken(GameObject obj);
        void OnGameOver(DeathType death);
        void OnGameUserPaused();
        void OnGameWin();
    }
}
