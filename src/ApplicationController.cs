/*
 * Keeps one persistent game controller alive across scene loads and makes it the hub for settings
 * and progress stored in PlayerPrefs. The first Awake builds any missing helper components
 * (social, ads, purchases, music, analytics), applies the saved volumes, and only then publishes
 * itself through the static instance. Properties for language, volumes and ad removal save or
 * apply the new value and raise a matching event for listeners. Story levels and trophies are kept
 * as serialized string lists, and pause and quit events report session length to analytics.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;

public class ApplicationController : MonoBehaviour
{
	public delegate void OnLanguageChange(string language);
	public delegate void OnMusicVolumeChange(float volume);
	public delegate void OnSoundVolumeChange(float volume);
	public delegate void OnAdRemovedChange(bool removed);

	public event OnLanguageChange LanguageChangeEvent;
	public event OnMusicVolumeChange MusicVolumeChangeEvent;
	public event OnSoundVolumeChange SoundVolumeChangeEvent;
	public event OnAdRemovedChange AdRemovedChangeEvent;
	public const int TARGET_FPS = 60;
	
	public SocialApiController socialApiController;
	public GoogleAnalytics analytics;
	public GoogleAdMobController googleAdMob;
	public OpenIABEventManager openIABEventManager;
	public MusicController musicController;
	
	private DateTime appStartTime;

	/// <summary>
	/// Set only as the last step of the first Awake, so components created inside that Awake still
	/// see it as null.
	/// </summary>
	public static ApplicationController instance = null;

	 public static ApplicationController GetInstance ()
	{
		return instance;
	}
	 
	public bool GamePauseAfterLoad { get; set; }

	private void Awake ()
	{
		// A second copy, for example from reloading the scene that holds it, removes its whole
		// GameObject and skips all setup.
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		
		DontDestroyOnLoad (gameObject);

		Application.targetFrameRate = TARGET_FPS;

		SetupDefaultLanguage ();

		// Helpers assigned in the inspector are reused; each missing one gets its own new
		// GameObject.
		if (socialApiController == null) {
			GameObject go = new GameObject ("SocialApiController");
			socialApiController = go.AddComponent<SocialApiController> ();
		}

		if (googleAdMob == null) {
			GameObject go = new GameObject("GoogleAdMobController");
			googleAdMob = go.AddComponent<GoogleAdMobController>();
		}

		if (openIABEventManager == null) {
			GameObject go = new GameObject("OpenIAB");
			openIABEventManager = go.AddComponent<OpenIABEventManager>();
			// In-app purchase setup runs only when the event manager had to be created here.
			InAppPurchaseController.Init();
		}

		if (musicController == null) {
			GameObject go = new GameObject ("MusicController");
			go.AddComponent<AudioSource>();
			musicController = go.AddComponent<MusicController> ();
		}

		// Writing each stored volume back to itself applies it to the audio system and saves it
		// again; this must follow creation of the music controller, because the setter calls it.
		MusicVolume = MusicVolume;
		SoundsVolume = SoundsVolume;

		if (analytics == null) {
			GameObject analyticsObject = new GameObject("AnalyticsController");
			analytics = analyticsObject.AddComponent<GoogleAnalytics>();
			// Debug builds report to a different property ID from release builds.
			analytics.propertyID = Debug.isDebugBuild ? "UA-XXXXXXXX-1" : "UA-XXXXXXXX-4";
			analytics.appName = "Dangerous Ivan";
			analytics.appVersion = "1.0.3";
			analytics.bundleId = "com.melbetra.ivan";
			analytics.InitTemplates ();
		}

		appStartTime = DateTime.Now;

		instance = this;
	}
	
	private void Start() {
		GamePauseAfterLoad = false;
    }

	public void SetupDefaultLanguage () {
				// Stores the system language only on first run, so a saved choice is never
				// overwritten; CurrentLanguage is not changed here.
				if (!PlayerPrefs.HasKey ("Language")) {
			PlayerPrefs.SetString ("Language", Application.systemLanguage.ToString());
		}
	}
	
	public SocialApiController getSocialController () {
		return socialApiController;
	}
	
	public string CurrentLanguage {
		get {
			return Localization.instance.currentLanguage;
		}
		// Listeners are notified on every set, even when the value is unchanged.
		set {
			Localization.instance.currentLanguage = value;
			if (LanguageChangeEvent != null) {
				LanguageChangeEvent (value);
			}
		}
	}

	/// <summary>
	/// Pausing logs the elapsed time and resuming restarts the clock, so each logged span covers
	/// one foreground stretch.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			OnSessionEnd ();
		} else {
			appStartTime = DateTime.Now;
		}
	}

	void OnApplicationQuit ()
	{
		OnSessionEnd ();
	}

	void OnSessionEnd ()
	{
		GoogleAnalytics.instance.LogTimeEvent ("Application Session", DateTime.Now - appStartTime);
	}

	string GetPlayerOpenedStoryLevelsRaw ()
	{
		return PlayerPrefs.GetString ("storylevels", "1|9|10");
	}

	public bool IsLevelOpen (int level)
	{
		// Entries are compared as strings, so a stored "07" would not match level 7.
		return Array.Exists (SerializationUtils.DeserializeSimpleStringArray (GetPlayerOpenedStoryLevelsRaw ()), x => x.Equals (level.ToString ()));
	}

	public void SetLevelOpen (int level)
	{
		List<string> levels = new List<string>(SerializationUtils.DeserializeSimpleStringArray (GetPlayerOpenedStoryLevelsRaw ()));

		// An already present level is neither added again nor written back.
		if (!levels.Contains(level.ToString())) {
			levels.Add (level.ToString());
			PlayerPrefs.SetString ("storylevels", SerializationUtils.SerializeSimple (levels.ToArray ()));
		}
	}

	public int GetMaxUnlockedStoryLevel ()
	{
		List<string> levels = new List<string>(SerializationUtils.DeserializeSimpleStringArray (GetPlayerOpenedStoryLevelsRaw ()));
		
		// Returns the first story index when no entry is higher; entries above the last story
		// index are ignored. If the first index is 1, the last is 10 and the stored entries are 3
		// and 12, the result is 3. A non-numeric entry makes int.Parse throw FormatException.
		int maxUnlockedLevel = GameTechConstants.FIRST_STORY_LEVEL_INDEX;
		foreach(string level in levels) {
			int globalLevelNumber = int.Parse(level);
			if (globalLevelNumber <= GameTechConstants.LAST_STORY_LEVEL_INDEX) {
				if (globalLevelNumber > maxUnlockedLevel)
					maxUnlockedLevel = Mathf.Clamp(globalLevelNumber, 0, GameTechConstants.LAST_STORY_LEVEL_INDEX);
			} 
		}
		
		return maxUnlockedLevel;
	}

	public static int GetStoryLevelIndexFromGameLevelIndex(int level)
	{
		// Level 1 gives index 0.
		return level - 1;
	}

	public float SoundsVolume {
		get {
			return PlayerPrefs.GetFloat ("soundsvolume", GameTechConstants.PLAYER_PREF_DEFAULT_SOUNDS_VOLUME);
		}
		set {
			// AudioListener.volume is the global master volume, so this also scales music.
			AudioListener.volume = value;
			PlayerPrefs.SetFloat ("soundsvolume", value);
			if (SoundVolumeChangeEvent != null) {
				SoundVolumeChangeEvent (value);
			}
		}
	}

	public float MusicVolume {
		get {
			return PlayerPrefs.GetFloat ("musicvolume", GameTechConstants.PLAYER_PREF_DEFAULT_MUSIC_VOLUME);
		}
		set {
			musicController.SetVolume (value);
			PlayerPrefs.SetFloat ("musicvolume", value);
			if (MusicVolumeChangeEvent != null) {
				MusicVolumeChangeEvent (value);
			}
		}
	}

	public List<string> GetGainedTrophyList ()
	{
		// The list is a fresh copy; changes to it are saved only when written back, as
		// AddGainedTrophy does.
		return new List<string>(SerializationUtils.DeserializeSimpleStringArray (PlayerPrefs.GetString ("trophies", String.Empty)));
	}

	public void AddGainedTrophy (string trophyId)
	{
		List<string> trophies = ApplicationController.GetInstance ().GetGainedTrophyList ();

		if (!trophies.Contains(trophyId)) {
			trophies.Add (trophyId);
			PlayerPrefs.SetString ("trophies", SerializationUtils.SerializeSimple (trophies.ToArray ()));
		}
	}

	public bool IsGalleryVisited {
		get {
			// Stored as 1 or 0; any positive stored value reads as true.
			return PlayerPrefs.GetInt ("galleryvisited", 0) > 0;
		}
		set {
			PlayerPrefs.SetInt ("galleryvisited", (value) ? 1 : 0);
		}
	}

	public bool IsAdRemoved {
		get {
			return PlayerPrefs.GetInt ("adremoved", 0) > 0;
		}
		set {
			if (Debug.isDebugBuild)
				Debug.Log("IsAdRemoved changed to " + value);
			PlayerPrefs.SetInt ("adremoved", (value) ? 1 : 0);
			if (AdRemovedChangeEvent != null)
				AdRemovedChangeEvent(value);
		}
	}

	public MusicController GetMusicController ()
	{
		return musicController;
	}

	public int CurrentLevel {
		get {
			return Application.loadedLevel;
		}
	}

	public static int iOSVersion {
		get {
			//8.1.2
			//iPhone OS 8.1.2
			int versionNumber = -1;
			// "iPhone OS 8.1.2" becomes "8.1.2", then the text before the first dot, "8", parses
			// to 8.
			string operatingSystemString = SystemInfo.operatingSystem.Replace ("iPhone OS ", string.Empty); //Remove extra annotation for iOS version
			// A failed TryParse sets the value to 0, so it is reset to -1 to mark an unknown
			// version.
			if (!int.TryParse (operatingSystemString.Split ('.')[0], out versionNumber))
				versionNumber = -1;
			return versionNumber;
		}
	}
}
