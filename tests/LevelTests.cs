// The story level jobs and the rules under them, played on the story layout of example/StoryScene.cs.
using System.Reflection;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads a story level over the menu that GameTest launches, drives it with host commands
/// (press, release, wait, click, key), and then checks the scene, PlayerPrefs, GoogleAnalytics.Hits
/// and the shared Log. Waits are in game seconds, so the button timings below depend on the
/// layout's distances and the hero's speed.
/// </summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Play Games ids, as their uses below show: the level-one trophy, the level-one leaderboard
	/// that a win reports to, and the achievement for all trophies.
	/// </summary>
	const string Trophy1 = "CgkItrWN-uMTEAIQBw", Board1 = "CgkItrWN-uMTEAIQAg", AllTrophies = "CgkItrWN-uMTEAIQDA";

	static GameObject Go(string path) { return GameObject.Find(path); }
	static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }
	static UISprite Sprite(string path) { return Go(path).GetComponent<UISprite>(); }
	/// <summary>
	/// This is the world position, which Transform derives through the parent chain.
	/// </summary>
	static Vector3 Pos(string name) { return Go(name).transform.position; }
	/// <summary>
	/// Moves an object straight to world x, y with z at zero, with no game movement in between; the
	/// tests use it to skip walking to a place.
	/// </summary>
	static void Put(string name, float x, float y) { Go(name).transform.position = new Vector3(x, y, 0f); }
	/// <summary>
	/// The controller's private interstitial field, which the ad tests read and replace to control
	/// whether an ad is ready.
	/// </summary>
	static readonly FieldInfo Interstitial = typeof(GoogleAdMobController).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance);
	/// <summary>
	/// Counts literal matches in everything logged since the test's constructor, so the counts add
	/// up across restarts and scene loads.
	/// </summary>
	int Count(string text) { return Regex.Matches(Log.ToString(), Regex.Escape(text)).Count; }

	/// <summary>
	/// Patrons keeps all five round sprites, and a spent round differs only by an alpha below 1. A
	/// shot therefore drops this count from 5 to 4 while childCount stays 5.
	/// </summary>
	static int Rounds()
	{
		int n = 0;
		foreach (Transform t in Go("Patrons").transform)
			if (t.GetComponent<UISprite>().color.a == 1f)
				n++;
		return n;
	}

	/// <summary>
	/// The result is read inside the callback, so it counts only when the platform in use calls
	/// back before LoadAchievements returns; an id it does not list, or a later callback, leaves 0.
	/// </summary>
	static double Progress(string id)
	{
		double percent = 0;
		Social.LoadAchievements(list => { foreach (var a in list) if (a.id == id) percent = a.percentCompleted; });
		return percent;
	}

	// The whole level as a player wins it: up the jumper to the special item, two shots each at the zombie,
	// the bear, the fiend and the slimer, on to the exit.
	void WinPath(int level)
	{
		// Starting from x 0, each press, wait and release holds a button for that many game
		// seconds, and 4.25 s to the right reaches the jumper. Moving an enemy or changing the
		// walk speed breaks this path.
		Run("load " + level, "wait 0.1", "press RightButton", "wait 4.25", "release RightButton", "press JumpButton", "wait 0.1",
			"release JumpButton", "wait 1.5",
			"press RightButton", "wait 0.6", "release RightButton", "press FireButton", "wait 0.5", "release FireButton",
			"press RightButton", "wait 1.7", "release RightButton", "press FireButton", "wait 0.5", "release FireButton", "wait 2.5",
			"press RightButton", "wait 6.9", "press FireButton", "wait 0.8", "release FireButton", "release RightButton",
			"press RightButton", "wait 2.4", "release RightButton", "press FireButton", "wait 0.3", "release FireButton",
			"press RightButton", "wait 6");
		// A missing win menu here means the run did not end at the exit.
		Assert.NotNull(Go("WinMenu"));
	}

	// for the rules: the hero put straight into the exit
	void Exit()
	{
		// The point x 86, y -1.5 lies in the exit. The short wait lets a frame run, so the level
		// notices him there and shows the win menu.
		Put("Ivan", 86f, -1.5f);
		Run("wait 0.05");
	}

	void Restart()
	{
		// After an interstitial the level reopens already paused with PauseButton hidden, so the
		// pause menu is opened only when it is not up yet.
		if (Go("PauseMenu") == null)
			Run("click PauseButton");
		Run("click RestartButton", "wait 0.1");
	}

	[Fact]
	public void LevelStartsWithFiveRoundsGameControlsInGameMusicAndKeepsTheFirstStartTime()
	{
		// A fresh level has five full rounds, its controls up, no pause menu, time running and the
		// in-game music. passingstart1 gets a positive number, and the restart must leave it
		// unchanged, so only the first start is kept.
		Run("load 1", "wait 0.1");
		Assert.Equal(5, Go("Patrons").transform.childCount);
		Assert.Equal(5, Rounds());
		Assert.NotNull(Go("PauseButton"));
		Assert.NotNull(Go("MobileControls/ActionPanel/FireButton"));
		Assert.Null(Go("PauseMenu"));
		Assert.Null(Go("CommonPauseControls"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("music: ingame (playing", Screen());
		string start = PlayerPrefs.GetString("passingstart1");
		Assert.True(long.Parse(start) > 0);
		Restart();
		Assert.Equal(start, PlayerPrefs.GetString("passingstart1"));
	}

	[Fact]
	public void ButtonsMoveAimAndJumpTheHeroThePanelFollowsAndIdlingHeSaysALine()
	{
		// From x 0, 0.5 s of Right ends between 1.5 and 2.5, and 0.25 s of Left brings him back by
		// 0.5 to 1.5, turned to y 270.
		Run("load 1", "wait 0.1", "press RightButton", "wait 0.5", "release RightButton");
		float x = Pos("Ivan").x;
		Assert.InRange(x, 1.5f, 2.5f);
		Run("press LeftButton", "wait 0.25", "release LeftButton");
		Assert.InRange(Pos("Ivan").x, x - 1.5f, x - 0.5f);
		Assert.Equal(270f, Go("Ivan").transform.localEulerAngles.y, 1);
		PlayerBehaviour ivan = Find<PlayerBehaviour>("Ivan");
		// Holding Up or Down tilts the aim so that the look direction's y passes 0.3 either way
		// within 0.05 s.
		Run("press UpButton", "wait 0.05");
		Assert.True(ivan.GetLookDirection().y > 0.3f);
		Run("release UpButton", "press DownButton", "wait 0.05");
		Assert.True(ivan.GetLookDirection().y < -0.3f);
		// A 0.2 s jump lifts him above y 2, and a second later he is back on the floor at y 1;
		// meanwhile the info panel sits exactly at his position.
		Run("release DownButton", "press JumpButton", "wait 0.2", "release JumpButton");
		Assert.True(Pos("Ivan").y > 2f);
		Assert.Equal(Pos("Ivan"), Pos("CharacterInfoPanel(Clone)"));
		Run("wait 1");
		Assert.Equal(1f, Pos("Ivan").y, 2);
		// Right after landing he says nothing; after 7.5 s more of standing idle, any one of the
		// three idle lines is accepted.
		Assert.Null(Go("SpeechText"));
		Run("wait 7.5");
		Assert.Contains(Text("SpeechText"), new[] { "Quiet here.", "Where is everyone?", "Time to move on." });
	}

	[Fact]
	public void AShotSpendsARoundFlashesPushesBackHitsWallOrEnemyAndStandingStillReloads()
	{
		// Aiming down, the first shot hits the floor: a round is spent, the flash, smoke and wall
		// spray show, and the recoil pushes him back past x -0.1 from his start at 0.
		Run("load 1", "wait 0.5", "press DownButton", "press FireButton", "wait 0.05", "release FireButton", "release DownButton");
		Assert.Equal(4, Rounds());
		Assert.True(Go("ShotFlash").renderer.enabled);
		Assert.NotNull(Go("ShotEffect/ShotSmoke(Clone)"));
		Assert.NotNull(Go("WallSpray(Clone)"));
		Assert.True(Pos("Ivan").x < -0.1f);

		// Walking 4.25 s to the right puts the zombie in range, and holding fire for 0.5 s gives
		// two shots and two harm messages, which kill it.
		Run("press RightButton", "wait 4.25", "release RightButton", "press FireButton", "wait 0.5", "release FireButton");
		Assert.Equal(2, Count("Zombie harmed"));
		Assert.NotNull(Go("MeatBlood(Clone)"));
		// A dead zombie is switched off and moved to the decoration layer. A later harm of another
		// kind must not report a second death, so only the first death reaches analytics.
		ZombieBehaviour zombie = Find<ZombieBehaviour>("Zombie");
		Assert.True(zombie.IsDead());
		Assert.False(zombie.enabled);
		Assert.Equal(GameTechConstants.DECORATION_LAYER, zombie.gameObject.layer);
		Assert.Contains("event Death: Death RifleShot On Level 1", GoogleAnalytics.Hits);
		zombie.SendMessage(GameMessages.ACTOR_HARM, new HarmDTO(1f, DeathType.Lava));
		Assert.DoesNotContain("event Death: Death Lava On Level 1", GoogleAnalytics.Hits);

		// Standing still after the last shot, the first round comes back between 1.1 s and 1.6 s,
		// then one more every 0.8 s, from 2 up to all 5 at 3.2 s.
		Assert.Equal(2, Rounds());
		Run("wait 1.1");
		Assert.Equal(2, Rounds());
		Run("wait 0.5");
		Assert.Equal(3, Rounds());
		Run("wait 0.8");
		Assert.Equal(4, Rounds());
		Run("wait 0.8");
		Assert.Equal(5, Rounds());
	}

	[Fact]
	public void PauseButtonEscapeAndBackgroundPauseAndResumeContinues()
	{
		// Paused at 1.1 s, the clock reads 00:01, cut to whole seconds. The item icon is black
		// because the treasure is not taken, and the lava stays put while the time scale is 0.
		Run("load 1", "wait 1.1", "click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("00:01", Text("PauseMenu/TimeLabel"));
		Assert.Equal(Color.black, Sprite("PauseMenu/SpecialItemIcon").color);
		Assert.NotNull(Go("CommonPauseControls"));
		Assert.Null(Go("PauseButton"));
		Assert.Null(Go("MobileControls"));
		Vector3 lava = Pos("Lava");
		Run("wait 0.5");
		Assert.Equal(lava, Pos("Lava"));
		Run("click ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Go("PauseMenu"));
		Assert.NotNull(Go("MobileControls"));
		// Escape toggles the pause menu both ways; going to the background and back leaves the
		// level paused.
		Run("key Escape");
		Assert.NotNull(Go("PauseMenu"));
		Run("key Escape");
		Assert.Null(Go("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Run("background", "foreground", "wait 0.1");
		Assert.NotNull(Go("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("screen Player Pause", GoogleAnalytics.Hits);
		Assert.Contains("screen Player Resume", GoogleAnalytics.Hits);
	}

	[Theory]
	[InlineData("Spikes", DeathType.Spikes, "00:05")]
	[InlineData("Lava", DeathType.Lava, "00:07")]
	[InlineData("Zombie", DeathType.ZombieMelee, "00:07")]
	[InlineData("Bear", DeathType.BearMelee, "00:00")]
	[InlineData("Fireball", DeathType.Fireball, "00:01")]
	[InlineData("Slimer", DeathType.Slimer, "00:00")]
	public void EachCauseKillsTheHeroOntoTheDeathMenuWithTimeAndItsSprite(string cause, DeathType type, string time)
	{
		// The time column is the level clock at death. The bear, fiend and slimer cases start
		// beside them and die at 00:00 or 00:01, while walking to the spikes or the lava takes
		// seconds.
		Run("load 1", "wait 0.1");
		switch (cause) {
		case "Spikes":
			// One second of Left and two jumps climb to 2.45 and then 3.9, as the stairs test
			// shows; then Left is held until he dies.
			Run("press LeftButton", "wait 1", "release LeftButton", "press JumpButton", "wait 0.1", "release JumpButton", "wait 1.1",
				"press JumpButton", "wait 0.1", "release JumpButton", "wait 1.1", "press LeftButton");
			break;
		case "Lava":
			// Holding Left from the start walks him into the lava.
			Run("press LeftButton");
			break;
		case "Zombie":
			Run("press RightButton", "wait 5.5", "release RightButton");
			break;
		// the bear, the fiend and the slimer are met beside them: reaching them alive takes the win path
		case "Bear":
			Put("Ivan", 37f, 1f);
			break;
		case "Fireball":
			Put("Ivan", 58f, -1.5f);
			break;
		default:
			Put("Ivan", 72f, -1.5f);
			break;
		}
		// Waits in 0.1 s steps, for at most 10 s, until the death menu stops time; the assert
		// after the loop fails the case if it never comes.
		for (int i = 0; i < 100 && Time.timeScale > 0f; i++)
			Run("wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		// The death image is named after the cause, and the analytics event carries the
		// DeathType's name, as in Death Slimer On Level 1.
		Assert.Equal(cause, Sprite("DeathMenu/DeathImage").spriteName);
		Assert.Equal(time, Text("DeathMenu/TimeLabel"));
		Assert.Null(Go("MobileControls"));
		Assert.Null(Go("Ammo"));
		Assert.Contains("event Death: Death " + type + " On Level 1", GoogleAnalytics.Hits);
		Assert.Contains("screen Player Died", GoogleAnalytics.Hits);
	}

	[Fact]
	public void ReachingTheExitShowsTheWinMenuReportsScoreTrophyAndOpensTheNextLevel()
	{
		WinPath(1);
		Assert.Equal(0f, Time.timeScale);
		// The label reads 00:SS, so Substring(3) gives the whole seconds. With the item taken, the
		// score is 2 × (10000 − 10 t) for t between SS and SS + 1; for example, 00:29 allows 19400
		// to 19420.
		int seconds = int.Parse(Text("WinMenu/TimeLabel").Substring(3));
		int score = int.Parse(Text("WinMenu/ScoreLabel"));
		Assert.InRange(score, 2 * (10000 - 10 * (seconds + 1)), 2 * (10000 - 10 * seconds));
		// The icon shows the level's special item, lit white because WinPath takes it.
		Assert.Equal("bonus_vodka", Sprite("WinMenu/SpecialItemIcon").spriteName);
		Assert.Equal(Color.white, Sprite("WinMenu/SpecialItemIcon").color);
		Assert.Null(Go("WinMenu/SpecialItemQuestion"));
		// The score goes to the level-one board, the trophy completes as the only gained trophy,
		// and level 2 opens.
		Assert.Contains("[Play Games] score " + score + " to " + Board1, Log.ToString());
		Assert.Equal(100, Progress(Trophy1));
		Assert.Equal(new[] { Trophy1 }, ApplicationController.instance.GetGainedTrophyList());
		Assert.True(ApplicationController.instance.IsLevelOpen(2));
		Assert.Contains(GoogleAnalytics.Hits, h => h.StartsWith("time Level 1 Passing Time "));
		Assert.Contains("event Win: Win On Level 1", GoogleAnalytics.Hits);
		Assert.Contains("music: victory (playing", Screen());
		// Next loads level 2 with time running and the pause button back.
		Run("click NextButton", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Go("PauseButton"));
	}

	[Fact]
	public void TheJumperJumpTakesTheTreasureWhichHidesPlaysItsEffectMarksTheItemAndGoes()
	{
		// Holding Right for 4.25 s and jumping from the jumper reaches the treasure. 0.3 s later
		// its sprite is hidden while its sound and glow run, and the pause menu's item icon is
		// white; 1.2 s later the treasure is gone.
		Run("load 1", "wait 0.1", "press RightButton", "wait 4.25", "release RightButton", "press JumpButton", "wait 0.1",
			"release JumpButton", "wait 0.3");
		GameObject treasure = Go("Treasure");
		Assert.False(treasure.GetComponent<SpriteRenderer>().enabled);
		Assert.True(treasure.audio.isPlaying);
		Assert.True(Go("Treasure/TreasureGlow").GetComponent<TweenColor>().enabled);
		Run("click PauseButton");
		Assert.Equal(Color.white, Sprite("PauseMenu/SpecialItemIcon").color);
		Run("click ResumeButton", "wait 1.2");
		Assert.Null(Go("Treasure"));
	}

	[Fact]
	public void EverySecondRestartShowsTheInterstitialAndOpensPausedNoneWithAdsRemoved()
	{
		Run("load 1", "wait 0.1", "press RightButton", "wait 0.5", "release RightButton");
		// The first restart puts him back at x 0 with no ad. The second shows the interstitial and
		// reopens the level paused under the pause menu, and the third shows none and runs.
		Restart();
		Assert.Equal(0f, Pos("Ivan").x);
		Assert.Equal(0, Count("Interstitial shown"));
		Assert.Equal(1f, Time.timeScale);
		Restart();
		Assert.Equal(1, Count("Interstitial shown"));
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Go("PauseMenu"));
		Restart();
		Assert.Equal(1, Count("Interstitial shown"));
		Assert.Null(Go("PauseMenu"));
		// Restarts four and five would bring the next ad, but after the paid removal neither shows
		// one and the level keeps running.
		PaidPurchase("remove_ads");
		Assert.True(ApplicationController.instance.IsAdRemoved);
		Restart();
		Restart();
		Assert.Equal(1, Count("Interstitial shown"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OnLevelFiveNextShowsTheEndPanelWhoseRateOpensTheStoreAndHomeLoadsTheMenu()
	{
		// The same button path wins level 5, whose item is the toy bear. Next there stays on scene
		// 5 and shows the end panel, and Rate logs the store link. Home, sent straight to the
		// button, shows the loading placeholder before scene 0 and the menu music come.
		WinPath(5);
		Assert.Equal("toy_bear", Sprite("WinMenu/SpecialItemIcon").spriteName);
		Assert.Null(Go("WinMenu/GameEndPanel"));
		Run("click NextButton");
		Assert.Equal(5, Application.loadedLevel);
		Assert.NotNull(Go("WinMenu/GameEndPanel"));
		Run("click RateButton");
		Assert.Contains("OpenURL market://details?id=com.melbetra.ivan", Log.ToString());
		Go("HomeButton").SendMessage("OnClick");
		Assert.NotNull(Go("LoadingPlaceholder"));
		Run("wait 0.05");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("music: menu (playing", Screen());
	}

	[Theory]
	[InlineData("Zombie")]
	[InlineData("Bear")]
	[InlineData("Fiend")]
	[InlineData("Slimer")]
	[InlineData("Spawned")]
	public void EnemiesActOnTheHero(string enemy)
	{
		Run("load 1", "wait 0.1");
		switch (enemy) {
		case "Zombie":
			// waits, wanders on its floor, then follows the hero there and strikes
			Run("wait 8");
			Assert.NotEqual(30f, Pos("Zombie").x);
			Assert.InRange(Pos("Zombie").x, 21.9f, 33.9f);
			float hero = Pos("Zombie").x + (Pos("Zombie").x < 28f ? 4f : -4f);
			Put("Ivan", hero, 1f);
			float gap = System.Math.Abs(Pos("Zombie").x - hero);
			Run("wait 0.3");
			Assert.True(System.Math.Abs(Pos("Zombie").x - hero) < gap - 0.5f);
			break;
		case "Bear":
			// jumps at the hero from its second radius
			Put("Ivan", 35.5f, 1f);
			Run("wait 0.3");
			Assert.True(Pos("Bear").y > 2f);
			break;
		case "Fiend":
			// turns to the hero behind its back, casts, and the fireball flies at him and explodes
			float behind = Go("Fiend").transform.localEulerAngles.y > 180f ? 1f : -1f;
			Put("Ivan", Pos("Fiend").x + 3.5f * behind, -1.5f);
			Run("wait 0.05");
			Assert.Equal(behind > 0f ? 90f : 270f, Go("Fiend").transform.localEulerAngles.y, 1);
			// Waits up to 1.5 s for the cast effect at its hands, then 0.55 s for the fireball,
			// which must move more than 0.5 units in 0.1 s toward the hero's side.
			for (int i = 0; i < 30 && Go("Fiend/body/root/hands/CastSpawn/FireballCast(Clone)") == null; i++)
				Run("wait 0.05");
			Assert.NotNull(Go("Fiend/body/root/hands/CastSpawn/FireballCast(Clone)"));
			Run("wait 0.55");
			float x = Pos("Fireball(Clone)").x;
			Run("wait 0.1");
			Assert.True((Pos("Fireball(Clone)").x - x) * behind > 0.5f);
			break;
		case "Slimer":
			// leaps between floor and ceiling of its tunnel, flying while it leaps
			SlimerEnemyBehaviour slimer = Find<SlimerEnemyBehaviour>("Slimer");
			// The jump is planned directly and the private state is read by reflection, so the
			// test does not wait for the slimer's own choice.
			slimer.PlanJumpRight();
			Run("wait 0.02");
			Assert.Equal("Fly", typeof(SlimerEnemyBehaviour).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slimer).ToString());
			// Starting the minimum at 0 and the maximum at -9 lets any sample replace them. Over
			// 10 s, the lowest y must fall between -1.9 and -1.8 and the highest between -1.1 and
			// -1.0.
			float low = 0f, high = -9f;
			for (int i = 0; i < 100; i++) {
				Run("wait 0.1");
				low = System.Math.Min(low, Pos("Slimer").y);
				high = System.Math.Max(high, Pos("Slimer").y);
			}
			Assert.InRange(low, -1.9f, -1.8f);
			Assert.InRange(high, -1.1f, -1.0f);
			// The slimer case returns without waiting for a death.
			return;
		default:
			// a spawned enemy (as EnemyGenerator marks it) vanishes in meat decay when killed
			Run("send Zombie SetVanishWhenDie", "press RightButton", "wait 4.25", "release RightButton", "press FireButton", "wait 0.5",
				"release FireButton");
			Assert.Null(Go("Zombie"));
			Assert.NotNull(Go("MeatDecay(Clone)"));
			return;
		}
		// Waits up to 5 s for the death menu. The fiend kills by fireball, so its image is
		// Fireball and the explosion stays in the scene.
		for (int i = 0; i < 50 && Time.timeScale > 0f; i++)
			Run("wait 0.1");
		Assert.Equal(enemy == "Fiend" ? "Fireball" : enemy, Sprite("DeathMenu/DeathImage").spriteName);
		if (enemy == "Fiend")
			Assert.NotNull(Go("FireballExplode(Clone)"));
	}

	[Fact]
	public void SpeechAreasClosetJumperFloorSplatterLavaIndicatorAndControlsScaleWork()
	{
		Run("load 1", "wait 0.1");
		// 1280 / 320 = 4, so the panel's x scale is 3.49 / 4 = 0.8725.
		Assert.Equal(3.49f / (1280f / 320f), Go("MovePanel").transform.localScale.x, 4);
		// The blood splatter holds one projector whose far clip plane is between 0.05 and 0.2.
		Assert.Equal(1, Go("BloodSplatter").transform.childCount);
		Assert.InRange(Go("BloodSplatter").GetComponentInChildren<Projector>().farClipPlane, 0.05f, 0.2f);
		// Holding Right for 0.9 s and waiting 0.4 s reaches the first speech area. Its background
		// is 430 wide and the achievement header is visible.
		Run("press RightButton", "wait 0.9", "release RightButton", "wait 0.4");
		Assert.Equal("Something moved over there.", Text("SpeechText"));
		Assert.Equal(430f, Go("SpeechBackground").transform.localScale.x, 2);
		Assert.Equal(1f, Go("AchivmentIndicator/Header").GetComponent<UILabel>().color.a);
		Run("wait 2.1");
		Assert.Equal("I had better load my gun.", Text("SpeechText"));
		Run("press RightButton", "wait 1.4", "release RightButton", "wait 0.5", "press InteractButton", "wait 0.05", "release InteractButton");
		Assert.Equal("The door is locked.", Text("SpeechText"));
		// The locked-door line has 19 characters, and its background is 19 × 16 + 30 = 334 wide.
		Assert.Equal(19 * 16 + 30f, Go("SpeechBackground").transform.localScale.x, 2);
		// Interacting at the closet starts its animation. A second interaction 1.1 s later finds
		// it stopped, the header faded to 0 and the splatter gone.
		Run("press RightButton", "wait 0.75", "release RightButton", "press InteractButton", "wait 0.05", "release InteractButton");
		Assert.True(Go("Closet").animation.isPlaying);
		Run("wait 1.1", "press InteractButton", "wait 0.05", "release InteractButton");
		Assert.False(Go("Closet").animation.isPlaying);
		Assert.Equal(0f, Go("AchivmentIndicator/Header").GetComponent<UILabel>().color.a);
		Assert.Null(Go("BloodSplatter"));
		// 1.2 s further on he stands on the jumper with a jump multiplier of 2, and 0.75 s further
		// he is off it and back at 1.
		Run("press RightButton", "wait 1.2", "release RightButton");
		Assert.Equal(2f, Find<PlayerBehaviour>("Ivan").jumpMul);
		Run("press RightButton", "wait 0.75", "release RightButton");
		Assert.Equal(1f, Find<PlayerBehaviour>("Ivan").jumpMul);
		// Waits until Time.time is 29.9, written with a dot in any culture so the command parses.
		// The floor still stands, and the lava texture has scrolled 0.1 per second, to 2.99.
		Run("wait " + (29.9f - Time.time).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.NotNull(Go("CrumblingFloor"));
		Assert.Equal(0.1f * 29.9f, Go("Lava").renderer.material.GetTextureOffset("_MainTex").x, 1);
		// By 30.1 s the floor has crumbled into a bricks effect, which is itself gone within 1.6
		// s.
		Run("wait 0.2");
		Assert.Null(Go("CrumblingFloor"));
		Assert.NotNull(Go("BricksCrash(Clone)"));
		Run("wait 1.6");
		Assert.Null(Go("BricksCrash(Clone)"));
	}

	[Theory]
	[InlineData(0f, false, 9998)]
	[InlineData(100f, false, 8998)]
	[InlineData(100f, true, 17996)]
	[InlineData(1010f, false, 0)]
	[InlineData(1500f, true, 0)]
	public void ScoreIsTenThousandLessTenPerSecondAtLeastZeroDoubledWithTheSpecialItem(float seconds, bool item, int score)
	{
		Run("load 1", "wait 0.1");
		// Putting him at x 17, y 5 takes the special item, which doubles the score.
		if (item)
			Put("Ivan", 17f, 5f);
		Run("wait 0.1");
		GameRulesCommon rules = Find<GameRulesCommon>("GameRules");
		// Instead of waiting, the test calls the rules' private Update, each 60 calls counting as
		// one second. 100 s is 6000 calls and lowers 9998 by 1000 to 8998, doubled to 17996; past
		// 1000 s the score stays at 0, doubled or not.
		MethodInfo update = rules.GetType().GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int i = 0; i < (int)System.Math.Round(seconds * 60f); i++)
			update.Invoke(rules, null);
		// The win then reads the score that the rules built up.
		Exit();
		Assert.Equal(score.ToString(), Text("WinMenu/ScoreLabel"));
		Assert.Contains("[Play Games] score " + score + " to " + Board1, Log.ToString());
	}

	[Fact]
	public void ARestartThatFindsNoInterstitialLoadedDoesNotCount()
	{
		Run("load 1", "wait 0.1");
		Restart();
		// With the ready ad swapped for one never loaded, the second restart shows nothing and
		// time runs on. With the ad put back, the third restart shows it, so a restart without a
		// loaded ad does not advance the count.
		object loaded = Interstitial.GetValue(GoogleAdMobController.Instance);
		Interstitial.SetValue(GoogleAdMobController.Instance, new InterstitialAd("not loaded"));
		Restart();
		Assert.Equal(0, Count("Interstitial shown"));
		Assert.Equal(1f, Time.timeScale);
		Interstitial.SetValue(GoogleAdMobController.Instance, loaded);
		Restart();
		Assert.Equal(1, Count("Interstitial shown"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void AnAdThatFailedToLoadIsRequestedAgainAtTheNextRestart()
	{
		Run("load 1", "wait 0.1");
		// Destroying the ad and loading it again makes the load fail, as the logged handler shows.
		// Three restarts then give exactly one shown ad, so the failed ad was requested again.
		InterstitialAd ad = (InterstitialAd)Interstitial.GetValue(GoogleAdMobController.Instance);
		ad.Destroy();
		ad.LoadAd(new AdRequest.Builder().Build());
		Assert.Contains("HandleInterstitialFailedToLoad", Log.ToString());
		Restart();
		Restart();
		Restart();
		Assert.Equal(1, Count("Interstitial shown"));
	}

	[Theory]
	[InlineData(41f, 0.8f, 42f, 1f, TargetState.Near)]
	[InlineData(41f, 0.8f, 43.5f, 1f, TargetState.FirstRadius)]
	[InlineData(41f, 0.8f, 36.6f, 1f, TargetState.FirstRadius)]
	[InlineData(41f, 0.8f, 47f, 1f, TargetState.SecondRadius)]
	[InlineData(41f, 0.8f, 33.5f, 1f, TargetState.SecondRadius)]
	[InlineData(36f, 0.8f, 44.5f, 1f, TargetState.Accessable)]
	[InlineData(41f, 0.8f, 50f, 1f, TargetState.Visible)]
	[InlineData(41f, 0.8f, 30f, 3.9f, TargetState.Inaccessable)]
	[InlineData(41f, 5f, 47f, 1f, TargetState.Visible)]
	public void BearTargetStateFollowsDistanceAndKeepsTheOldOneInTheAir(float bearX, float bearY, float heroX, float heroY, TargetState expected)
	{
		// y 1 is the floor the hero stands on. With the bear at 41, 1 unit away is Near, 2.5 and
		// 4.4 are FirstRadius, 6 and 7.5 SecondRadius, and 9 Visible; a hero 11 away at the
		// stairs' height of 3.9 is Inaccessable.
		Run("load 1", "wait 0.1");
		Put("Bear", bearX, bearY);
		Put("Ivan", heroX, heroY);
		// Only a raised bear gets a frame to run. At y 5 and 6 units from the hero it then reports
		// Visible, where a grounded bear reports SecondRadius.
		if (bearY > 1f)
			Run("wait 0.01");
		BearBehaviour bear = Find<BearBehaviour>("Bear");
		MethodInfo state = typeof(BearBehaviour).GetMethod("GetTargetState", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(expected, state.Invoke(bear, null));
	}

	[Fact]
	public void StairsLetTheHeroUpFromBelowCarryHimFromAboveAndLetHimFallThrough()
	{
		// One second of Left reaches the stairs. A jump from below lands on y 2.45 and another on
		// 3.9, where he still stands a second later; holding Fall for 0.6 s drops him through to
		// the floor at y 1.
		Run("load 1", "wait 0.1", "press LeftButton", "wait 1", "release LeftButton");
		Run("press JumpButton", "wait 0.1", "release JumpButton", "wait 1.1");
		Assert.Equal(2.45f, Pos("Ivan").y, 1);
		Run("press JumpButton", "wait 0.1", "release JumpButton", "wait 1.1");
		Assert.Equal(3.9f, Pos("Ivan").y, 1);
		Run("wait 1");
		Assert.Equal(3.9f, Pos("Ivan").y, 1);
		Run("press FallButton", "wait 0.6", "release FallButton");
		Assert.Equal(1f, Pos("Ivan").y, 1);
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(4, true)]
	public void TheAllTrophiesAchievementComesWithTheFifthTrophy(int before, bool reported)
	{
		// The other four trophy ids, added before the level; only how many are added matters.
		string[] others = { "CgkItrWN-uMTEAIQCA", "CgkItrWN-uMTEAIQCQ", "CgkItrWN-uMTEAIQCg", "CgkItrWN-uMTEAIQCw" };
		for (int i = 0; i < before; i++)
			ApplicationController.instance.AddGainedTrophy(others[i]);
		Run("load 1", "wait 0.1");
		// Taking the item at x 17, y 5 and exiting gains trophy one. With three others before it,
		// the all-trophies achievement stays at 0; with four, it is reported at 100.
		Put("Ivan", 17f, 5f);
		Run("wait 0.1");
		Exit();
		Assert.Equal(before + 1, ApplicationController.instance.GetGainedTrophyList().Count);
		Assert.Equal(100, Progress(Trophy1));
		Assert.Equal(reported ? 100 : 0, Progress(AllTrophies));
	}

	[Fact]
	public void TheFirstCompletionTimeIsStoredAndLoggedOnce()
	{
		Run("load 1", "wait 0.1");
		Exit();
		// The first exit stores a passingend1 later than passingstart1. The restart from the win
		// menu and the second exit keep it, and the passing time reaches analytics once.
		string end = PlayerPrefs.GetString("passingend1");
		Assert.True(long.Parse(end) > long.Parse(PlayerPrefs.GetString("passingstart1")));
		Run("click RestartButton", "wait 0.1");
		Exit();
		Assert.Equal(end, PlayerPrefs.GetString("passingend1"));
		Assert.Single(GoogleAnalytics.Hits.FindAll(h => h.StartsWith("time Level 1 Passing Time ")));
		// Level 5 logs its passing time with From Start in the name.
		Run("load 5", "wait 0.1");
		Exit();
		Assert.Contains(GoogleAnalytics.Hits, h => h.StartsWith("time Level 5 Passing Time From Start "));
	}
}
