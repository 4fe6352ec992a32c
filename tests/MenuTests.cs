// The application and the menu (scene 0): its jobs and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests start on the menu that GameTest launches. Most of them set PlayerPrefs and reload scene 0,
/// or relaunch through Launch, so the menu's start sees the saved values.
/// </summary>
public class MenuTests : GameTest
{
	static ApplicationController App { get { return ApplicationController.instance; } }

	/// <summary>
	/// Shown sees only what GameObject.Find reaches. Child goes through Transform.Find, which also
	/// searches inactive children, so activeSelf can be read on a hidden Lock or OffSign.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static GameObject Child(string parent, string child) { return GameObject.Find(parent).transform.Find(child).gameObject; }

	static string Title(string button) { return Child(button, "Title").GetComponent<UILabel>().text; }

	// GameSocialConstants is internal to the game
	static string Const(string name) { return (string)typeof(ApplicationController).Assembly.GetType("GameSocialConstants").GetField(name).GetValue(null); }

	static string Trophy(int level) { return Const("ACHIEVEMENT_TROPHY_" + level); }

	// a saved value, then the menu opened again
	void Saved(string key, string value)
	{
		// The value is written before the reload so the menu's start reads it.
		PlayerPrefs.SetString(key, value);
		Run("load 0", "wait 0.1");
	}

	[Fact]
	public void StartSetsUpTheApplicationRestoresVolumesSignsInAndPlaysMenuMusic()
	{
		// The setup runs after Host.Reset and before the scenes load, so the first start sees a
		// Russian system with no saved language and both volumes at 0.
		Launch(() => {
			Host.SystemLanguage = SystemLanguage.Russian;
			PlayerPrefs.SetFloat("musicvolume", 0f);
			PlayerPrefs.SetFloat("soundsvolume", 0f);
		});
		// With no saved choice, the system language is taken and saved, and the flag follows it.
		Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
		Assert.Equal("rus", Find<UISprite>("Flag").spriteName);
		foreach (string name in new[] { "SocialApiController", "GoogleAdMobController", "OpenIAB", "AnalyticsController" })
			Assert.True(Shown(name), name);
		AudioSource music = App.GetMusicController().audio;
		Assert.Equal("menu", music.clip.name);
		Assert.True(music.isPlaying);
		// The saved zeros reach both the music source and the listener, and both off signs are
		// shown.
		Assert.Equal(0f, music.volume);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Child("MusicButton", "OffSign").activeSelf);
		Assert.True(Child("SoundButton", "OffSign").activeSelf);
		// Sign-in succeeded and led on to the achievements check.
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Authenticated, checking achievements", Log.ToString());
	}

	[Fact]
	public void ALaterScenesCopyDestroysItselfAndSessionsGoToAnalytics()
	{
		// Loading level 1 brings in another controller, which destroys itself, so the first one
		// stays the only instance.
		ApplicationController first = App;
		Run("load 1", "wait 0.1");
		Assert.Same(first, App);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(ApplicationController)));
		// A session time is sent when the app goes to the background, and again on quitting after
		// coming back, two in all.
		Assert.DoesNotContain(GoogleAnalytics.Hits, h => h.StartsWith("time Application Session "));
		Run("background");
		Assert.Single(GoogleAnalytics.Hits, h => h.StartsWith("time Application Session "));
		Run("foreground", "quit");
		Assert.Equal(2, GoogleAnalytics.Hits.Count(h => h.StartsWith("time Application Session ")));
	}

	[Theory]
	[InlineData("StoryButton", "StoryPanel")]
	[InlineData("SurvivalButton", "SurvivalPanel")]
	[InlineData("HelpButton", "HelpPanel")]
	[InlineData("LanguageButton", "LanguagePanel")]
	[InlineData("GalleryButton", "GalleryPanel")]
	public void MenuButtonsSwitchPanelsBehindTheBlindAndBackReturns(string button, string panel)
	{
		// A saved trophy makes the gallery button appear, so the button in every case exists.
		Saved("trophies", Trophy(1));
		// 0.1 s after the click the blind covers the switch and the panel is not up yet. After 1 s
		// more, the panel, the back button and a clear blind are there and the main buttons are
		// hidden; Back reverses this.
		Run("click " + button, "wait 0.1");
		Assert.False(Shown(panel));
		Assert.True(Find<UISprite>("Blind").color.a > 0f);
		Run("wait 1");
		Assert.True(Shown(panel));
		Assert.True(Shown("BackButton"));
		Assert.False(Shown("MenuButtonsPanel"));
		Assert.Equal(0f, Find<UISprite>("Blind").color.a);
		Run("click BackButton", "wait 1");
		Assert.False(Shown(panel));
		Assert.False(Shown("BackButton"));
		Assert.True(Shown("MenuButtonsPanel"));
	}

	[Fact]
	public void StoryLevelListShowsLocksAndLoadsTheCentredOpenLevel()
	{
		// Story levels 1, 2 and 3 are open, and 9 and 10 are survival. The list centres on level
		// 3, the highest open one, two cells left of level 1's place.
		Saved("storylevels", "1|2|3|9|10");
		Run("click StoryButton", "wait 1");
		Assert.Equal(-2 * MenuScene.LevelCellWidth, GameObject.Find("StoryLevels").transform.localPosition.x);
		Assert.True(Child("Level3", "Image").activeSelf);
		Assert.False(Child("Level3", "Lock").activeSelf);
		Assert.True(Child("Level4", "Lock").activeSelf);
		// An open level shows its image and title and a locked one shows the lock and Coming soon;
		// only the centred button is clickable.
		Assert.Equal("Level 3", Title("Level3"));
		Assert.Equal("Coming soon", Title("Level4"));
		Assert.True(Find<LoadLevelButton>("Level3").clickable);
		// A click on a level that is not centred scrolls the list one cell back to it and loads
		// nothing. The OnClick sent after that loads it, showing the placeholder first.
		Run("click Level2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(-MenuScene.LevelCellWidth, GameObject.Find("StoryLevels").transform.localPosition.x);
		Assert.True(Find<LoadLevelButton>("Level2").clickable);
		Assert.False(Find<LoadLevelButton>("Level3").clickable);
		GameObject loading = Find<MenuController>("MenuController").loadingPlaceholder;
		GameObject.Find("Level2").SendMessage("OnClick");
		Assert.True(loading.activeSelf);
		Run("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SurvivalListLoadsAnOpenSurvivalLevel()
	{
		// Survival level 10 is open by default; its button is titled Survival 2, and its scene
		// runs the survival rules.
		Run("click SurvivalButton", "wait 1");
		Assert.True(Child("Level10", "Image").activeSelf);
		Assert.Equal("Survival 2", Title("Level10"));
		Run("click Level10", "wait 0.1");
		Assert.Equal(10, Application.loadedLevel);
		Assert.Equal("GameRulesSurvival", Find<GameRulesCommon>("GameRules").GetType().Name);
	}

	[Fact]
	public void LanguageButtonsSwitchTheLanguageRelabelAndKeepTheChoice()
	{
		Run("click StoryButton", "wait 1");
		// The same label object is read again after the switch, so the language change relabels
		// existing labels.
		UILabel title = Child("Level1", "Title").GetComponent<UILabel>();
		Assert.Equal("Level 1", title.text);
		// Picking a language saves it, changes the flag and returns to the main buttons.
		Run("click BackButton", "wait 1", "click LanguageButton", "wait 1", "click RussianButton", "wait 1");
		Assert.Equal("Russian", App.CurrentLanguage);
		Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
		Assert.Equal("rus", Find<UISprite>("Flag").spriteName);
		Assert.True(Shown("MenuButtonsPanel"));
		Run("click StoryButton", "wait 1");
		Assert.Equal("Уровень 1", title.text);
		Run("click BackButton", "wait 1", "click LanguageButton", "wait 1", "click EnglishButton", "wait 1");
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Equal("eng", Find<UISprite>("Flag").spriteName);
	}

	[Fact]
	public void MusicAndSoundButtonsSwitchVolumesKeepThemAndMoveTheSigns()
	{
		AudioSource music = App.GetMusicController().audio;
		Assert.False(Child("MusicButton", "OffSign").activeSelf);
		// Each click flips its volume between 1 and 0, saving it and applying it to the music
		// source or the listener, along with its off sign.
		Run("click MusicButton", "click SoundButton");
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicvolume", 1f));
		Assert.Equal(0f, music.volume);
		Assert.True(Child("MusicButton", "OffSign").activeSelf);
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundsvolume", 1f));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Child("SoundButton", "OffSign").activeSelf);
		Run("click MusicButton");
		Assert.Equal(1f, PlayerPrefs.GetFloat("musicvolume", 0f));
		Assert.Equal(1f, music.volume);
		Assert.False(Child("MusicButton", "OffSign").activeSelf);
	}

	[Fact]
	public void RemoveAdsPurchaseStaysUnpaidSoAdsAndTheButtonStay()
	{
		// The purchase goes to billing, whose answer here is a failure, so the ads and the button
		// stay.
		Run("click RemoveAdButton", "wait 0.1");
		Assert.Contains("OpenIAB: purchase", Log.ToString());
		Assert.Contains("Purchase failed", Log.ToString());
		Assert.False(App.IsAdRemoved);
		Assert.True(Shown("RemoveAdButton"));
	}

	[Fact]
	public void ScoresAndAchievementsButtonsOpenThePlayGamesScreens()
	{
		// A score and a trophy are reported first. Each button then logs only its own screen, with
		// entries indented by two spaces.
		App.getSocialController().SendScore(Const("LEADERBOARD_LEVEL1"), 900);
		App.getSocialController().SetAchievementProgress(Trophy(1), 100);
		Run("click ScoreButton");
		Assert.Contains("Play Games leaderboards: 1", Log.ToString());
		Assert.Contains("  " + Const("LEADERBOARD_LEVEL1") + " 900", Log.ToString());
		Assert.DoesNotContain("Play Games achievements", Log.ToString());
		Run("click AchievementsButton");
		Assert.Contains("Play Games achievements: 1", Log.ToString());
		Assert.Contains("  " + Trophy(1) + " 100%", Log.ToString());
	}

	[Fact]
	public void GalleryOpensUnlockedImagesAndSavesThemToTheCache()
	{
		// Without trophies there is no gallery button; trophy 2 brings it, with the effect that
		// marks it unvisited.
		Assert.False(Shown("GalleryButton"));
		Saved("trophies", Trophy(2));
		Assert.True(Shown("GalleryButtonEffect"));
		Run("click GalleryButton", "wait 1");
		// Opening the gallery marks it visited. Image 0 stays locked, and image 1, unlocked by
		// trophy 2, shows gbear.
		Assert.True(App.IsGalleryVisited);
		Assert.Equal("lock_image", Find<UISprite>("GalleryImage(Clone)0").spriteName);
		Assert.Equal("gbear", Find<UISprite>("GalleryImage(Clone)1").spriteName);
		// Tapping an image shows it full size and hides the grid and the back button.
		Run("click GalleryImage(Clone)1");
		Assert.Equal("gbear", Find<UITexture>("FullImage").mainTexture.name);
		Assert.False(Shown("GalleryImage(Clone)1"));
		Assert.False(Shown("BackButton"));
		string file = Path.Combine(Application.temporaryCachePath, "gbear.png");
		// The file is deleted first so the check proves Save wrote it. Its first four bytes are
		// the start of the PNG signature, and the file is opened by URL.
		File.Delete(file);
		Run("click SaveButton", "wait 0.1");
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
		Assert.Contains("OpenURL " + file, Log.ToString());
		// Tapping the full image closes it, and leaving the visited gallery swaps the effect for
		// the plain button.
		Run("click FullImage");
		Assert.False(Shown("FullImage"));
		Assert.True(Shown("GalleryImage(Clone)1"));
		Assert.True(Shown("BackButton"));
		Run("click BackButton", "wait 1");
		Assert.True(Shown("GalleryButton"));
		Assert.False(Shown("GalleryButtonEffect"));
	}

	[Fact]
	public void ExitButtonQuits()
	{
		Assert.False(Host.QuitRequested);
		Run("click ExitButton");
		Assert.True(Host.QuitRequested);
	}

	[Theory]
	[InlineData(null, 1)]
	[InlineData("1|5|2|9|10", 5)]
	[InlineData("1|7|10|12", 7)]
	public void OpenLevelsAndTheHighestOpenStoryLevelIgnoringSurvival(string saved, int max)
	{
		if (saved != null)
			PlayerPrefs.SetString("storylevels", saved);
		// With nothing saved, the open set is 1, 9 and 10; each level from 1 to 12 is open exactly
		// when it is listed.
		string[] open = (saved ?? "1|9|10").Split('|');
		for (int level = 1; level <= 12; level++)
			Assert.Equal(open.Contains(level.ToString()), App.IsLevelOpen(level));
		// The highest open story level skips 9, 10 and 12 in any order: 1|5|2|9|10 gives 5, and
		// 1|7|10|12 gives 7.
		Assert.Equal(max, App.GetMaxUnlockedStoryLevel());
		// Opening 3 twice keeps the other levels, stores 3 once and raises the maximum to at least
		// 3.
		App.SetLevelOpen(3);
		App.SetLevelOpen(3);
		Assert.True(App.IsLevelOpen(3));
		Assert.All(open, l => Assert.True(App.IsLevelOpen(int.Parse(l))));
		Assert.Equal(1, PlayerPrefs.GetString("storylevels").Split('|').Count(l => l == "3"));
		Assert.Equal(Math.Max(max, 3), App.GetMaxUnlockedStoryLevel());
	}

	[Theory]
	[InlineData(4, true, "Level 4", 4)]
	[InlineData(7, true, "Coming soon", 0)]
	[InlineData(4, false, "Coming soon", 0)]
	public void LevelButtonShowsLockOrImageAndLoadsOnlyOpenPlayableLevels(int level, bool open, string title, int loaded)
	{
		// Only level 1 is open, or level 1 and the tested level.
		Saved("storylevels", open ? "1|" + level : "1");
		Run("click StoryButton", "wait 1");
		string button = "Level" + level;
		Assert.Equal(open, Child(button, "Image").activeSelf);
		Assert.Equal(!open, Child(button, "Lock").activeSelf);
		Assert.Equal(title, Title(button));
		GameObject loading = Find<MenuController>("MenuController").loadingPlaceholder;
		// The first click centres the button and the second would load it. Level 4 loads, while
		// level 7, though open, shows Coming soon and stays in the menu, as a locked level 4 does.
		Run("click " + button, "click " + button, "wait 0.1");
		Assert.Equal(loaded, Application.loadedLevel);
		// After a load the menu's placeholder is gone, hence the null check; when nothing loads,
		// the placeholder must not be left shown.
		Assert.False(loading != null && loading.activeSelf);
	}

	[Fact]
	public void AGalleryImageUnlocksOnlyWithItsOwnLevelsTrophy()
	{
		// Trophies 1 and 5 unlock images 0 and 4 only, the all-trophies id unlocks none, and a
		// locked image opens nothing.
		Saved("trophies", Trophy(1) + "|" + Trophy(5) + "|" + Const("ACHIEVEMENT_TROPHY_ALL"));
		Run("click GalleryButton", "wait 1");
		Texture2D[] images = Find<Gallery>("GalleryPanel").images;
		for (int i = 0; i < images.Length; i++)
			Assert.Equal(i == 0 || i == 4 ? images[i].name : "lock_image", Find<UISprite>("GalleryImage(Clone)" + i).spriteName);
		Run("click GalleryImage(Clone)2");
		Assert.False(Shown("FullImage"));
		Run("click GalleryImage(Clone)4");
		Assert.Equal(images[4].name, Find<UITexture>("FullImage").mainTexture.name);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlyAPaidPurchaseRemovesTheButtonAndTheInterstitials(bool paid)
	{
		// The purchase is raised after the menu has started, and a frame later the ads are removed
		// and the button is gone.
		if (paid)
			PaidPurchase("remove_ads");
		Run("wait 0.1");
		Assert.Equal(paid, App.IsAdRemoved);
		Assert.Equal(!paid, Shown("RemoveAdButton"));
		Run("load 1", "wait 0.1");
		// The second restart shows an interstitial only while the ads remain.
		for (int i = 0; i < 2; i++)
			Run("click PauseButton", "click RestartButton", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(!paid, Log.ToString().Contains("Interstitial shown"));
	}

	[Fact]
	public void EscapeHidesTheFullImageElsePressesBackElseQuits()
	{
		Saved("trophies", Trophy(1));
		// Escape closes the full image first, then acts as Back and leaves the gallery, and asks
		// to quit only on the main buttons.
		Run("click GalleryButton", "wait 1", "click GalleryImage(Clone)0", "key Escape");
		Assert.False(Shown("FullImage"));
		Assert.True(Shown("GalleryPanel"));
		Assert.True(Shown("BackButton"));
		Run("key Escape", "wait 1");
		Assert.False(Shown("GalleryPanel"));
		Assert.True(Shown("MenuButtonsPanel"));
		Assert.False(Host.QuitRequested);
		Run("key Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void AKeptLanguageChoiceWinsOverTheSystemLanguage()
	{
		// A saved English choice wins over a Russian system language.
		Launch(() => {
			Host.SystemLanguage = SystemLanguage.Russian;
			PlayerPrefs.SetString("Language", "English");
		});
		Assert.Equal("English", App.CurrentLanguage);
		Assert.Equal("eng", Find<UISprite>("Flag").spriteName);
	}

	[Fact]
	public void AVolumeSwitchedInThePauseMenuIsKeptForTheMenu()
	{
		// The pause menu's sound button saves the volume, so the reloaded menu shows the sound off
		// sign while the music stays on.
		Run("load 1", "wait 0.1", "click PauseButton", "click SoundButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Child("SoundButton", "OffSign").activeSelf);
		Run("load 0", "wait 0.1");
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundsvolume", 1f));
		Assert.True(Child("SoundButton", "OffSign").activeSelf);
		Assert.False(Child("MusicButton", "OffSign").activeSelf);
	}
}
