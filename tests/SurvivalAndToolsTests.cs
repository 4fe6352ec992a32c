/*
 * Drives the game through a scripted host whose Run commands load scenes, advance simulated time,
 * press, hold and click inputs, and send the app to the background. Each test then checks scene
 * objects, the Log text or GoogleAnalytics.Hits. Areas covered are survival play, enemy spawning,
 * the wall and stairs builders, PlayerPrefs serialization, singletons, social and analytics
 * reporting, and small helpers. Waits add up, so each assertion depends on every Run step before
 * it in the same test. The classes at the end give the singleton tests their own concrete managers
 * and a component that calls into one while it is still inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class SurvivalAndToolsTests : GameTest
{
	/// <summary>
	/// Finds the first active object named parent, then searches only its direct children for name.
	/// </summary>
	static Transform Child(string parent, string name)
	{
		return GameObject.Find(parent).transform.Find(name);
	}

	/// <summary>
	/// Filters the host's top-level objects by exact name, so every unparented clone is counted;
	/// GameObject.Find would return just one.
	/// </summary>
	static List<GameObject> Roots(string name)
	{
		return Host.Roots.Where(go => go.name == name).ToList();
	}

	[Fact]
	public void SurvivalRunCountsKillsAndBonusThenShowsTheSurvivalMenuAndLeaderboard()
	{
		// The generator animation is already playing at 0.25 s with no enemy yet; by 0.6 s one
		// zombie is in the container and the gate animation runs backwards at speed -1.
		Run("load 9", "wait 0.25");
		Assert.True(Find<Animation>("ZombieGenerator").isPlaying);
		Assert.Equal(0, GameObject.Find("EnemyContainer").transform.childCount);
		Run("wait 0.35");
		Assert.Equal("Zombie(Clone)", GameObject.Find("EnemyContainer").transform.GetChild(0).name);
		Assert.Equal(-1f, Find<Animation>("ZombieGenerator")["gate_open"].speed);

		// Two kills worth 100 each give a score of 200 and two rising-number clones that each show
		// 100.
		Run("wait 2.4", "press LeftButton", "wait 0.1", "release LeftButton", "wait 2",
			"press FireButton", "wait 1.5", "release FireButton");
		Assert.Equal("200", Find<UILabel>("ScoreLabel").text);
		Assert.Equal(new[] { "100", "100" }, Roots("RisingNumber(Clone)").Select(n => n.GetComponent<TextMesh>().text));

		// Holding right for 2 s raises the score by 500, from 200 to 700, and that bonus gets its
		// own rising number.
		Run("press RightButton", "wait 2", "release RightButton");
		Assert.Equal("700", Find<UILabel>("ScoreLabel").text);
		Assert.Contains(Roots("RisingNumber(Clone)"), n => n.GetComponent<TextMesh>().text == "500");

		// After the long wait the player has died, and the death menu reports the killer's sprite,
		// the run time, 2 kills and the final 700.
		Run("wait 30");
		Assert.Equal("Bear", Child("DeathMenu", "DeathImage").GetComponent<UISprite>().spriteName);
		Assert.Equal("00:12", Child("DeathMenu", "TimeLabel").GetComponent<UILabel>().text);
		Assert.Equal("2", Child("DeathMenu", "KillsLabel").GetComponent<UILabel>().text);
		Assert.Equal("700", Child("DeathMenu", "ScoreLabel").GetComponent<UILabel>().text);
		// Showing the leaderboard UI writes each entry to Log as an indented id and score, so this
		// line proves 700 was submitted.
		Social.ShowLeaderboardUI();
		Assert.Contains("  CgkItrWN-uMTEAIQAA 700", Log.ToString());
	}

	[Fact]
	public void EnemyGeneratorStopsAtItsMaximumWhileItsEnemiesLive()
	{
		Run("load 9");
		// With a 1 s interval the container holds 3 enemies after 3.6 s and still 3 after another
		// 1.5 s, with the gate animation stopped.
		Find<EnemyGenerator>("ZombieGenerator").generationInterval = 1f;
		Run("wait 3.6");
		Assert.Equal(3, GameObject.Find("EnemyContainer").transform.childCount);
		Run("wait 1.5");
		Assert.Equal(3, GameObject.Find("EnemyContainer").transform.childCount);
		Assert.False(Find<Animation>("ZombieGenerator").isPlaying);
	}

	[Fact]
	public void WallAndStairsConstructorsSizeMeshColliderTilingAndSteps()
	{
		// The tiling example multiplies rather than divides: uv[3] = (width * u_size, height *
		// v_size) = (4 * 0.5, 1 * 2) = (2, 2). The bounds stay anchored at the ledge's corner, and
		// the collider takes depth 4.
		Run("load 9", "wait 0.1");
		WallConstructor wall = Find<WallConstructor>("Ledge");
		wall.width = 4f;
		wall.height = 1f;
		wall.u_size = 0.5f;
		wall.v_size = 2f;
		wall.SetWallParameters();
		Bounds b = wall.renderer.bounds;
		Assert.Equal(new Vector3(-14f, 2.11f, 0f), new Vector3(b.min.x, b.min.y, 0f));
		Assert.Equal(new Vector3(4f, 1f, 0f), b.size);
		Assert.Equal(new Vector3(4f, 1f, 4f), wall.GetComponent<BoxCollider>().size);
		Assert.Equal(new Vector2(2f, 2f), wall.GetComponent<MeshFilter>().sharedMesh.uv[3]);

		StairsConstructor stairs = Find<StairsConstructor>("Stairs");
		// Each step is 0.29 high. For 4 steps the mesh spans 1.16, the top step sits at 0.87, the
		// collider is 1.16 + 0.5 = 1.66 tall, and uv[2] is (1, 1.16).
		foreach (int steps in new[] { 4, 6 }) {
			stairs.stairsCount = steps;
			stairs.SetStairsParameters();
			Assert.Equal(steps, stairs.transform.childCount);
			Assert.Equal(0f, stairs.renderer.bounds.min.y, 4);
			Assert.Equal(steps * 0.29f, stairs.renderer.bounds.size.y, 4);
			Assert.Equal((steps - 1) * 0.29f, stairs.transform.GetChild(steps - 1).position.y, 4);
			Assert.Equal(steps * 0.29f + 0.5f, stairs.GetComponent<BoxCollider>().size.y, 4);
			Assert.Equal(new Vector2(1f, steps * 0.29f), stairs.GetComponent<MeshFilter>().sharedMesh.uv[2]);
		}
	}

	[Fact]
	public void TestBearFollowsThePlayerControlsAndTestSlimerTheArrowKeys()
	{
		// In scene 11, holding the player's right button moves the bear but leaves the slimer at x
		// 4.
		Run("load 11", "wait 0.5", "press RightButton", "wait 1", "release RightButton");
		Transform bear = GameObject.Find("TestBear").transform, slimer = GameObject.Find("TestSlimer").transform;
		Assert.True(bear.position.x > -3f);
		Assert.Equal(4f, slimer.position.x, 2);

		float bearX = bear.position.x, floor = slimer.position.y;
		// The arrow key moves only the slimer, along the floor. Left Control then lifts it more
		// than 1 unit.
		Run("hold RightArrow", "wait 0.5");
		Assert.True(slimer.position.x > 5f);
		Assert.Equal(floor, slimer.position.y, 2);
		Assert.Equal(bearX, bear.position.x, 2);
		Run("key LeftControl", "drop RightArrow", "wait 0.2");
		Assert.True(slimer.position.y > floor + 1f);
	}

	/// <summary>
	/// Carries the Serializable attribute, unlike Plain, so the two classes test the default path
	/// and the handleNonSerializable path.
	/// </summary>
	[Serializable]
	public class Progress
	{
		public string name;
		public List<int> levels;
	}

	public class Plain
	{
		public int count;
		public string name;
	}

	[Fact]
	public void PlayerPrefsSerializerRoundTripsThroughPrefsAndStrings()
	{
		Progress saved = new Progress { name = "ivan", levels = new List<int> { 1, 9, 10 } };
		PlayerPrefsSerializer.Save("progress", saved);
		Progress loaded = PlayerPrefsSerializer.Load<Progress>("progress");
		Assert.Equal("ivan", loaded.name);
		Assert.Equal(saved.levels, loaded.levels);
		// A key that was never saved loads as null instead of throwing.
		Assert.Null(PlayerPrefsSerializer.Load<Progress>("missing"));

		string code = PlayerPrefsSerializer.Encode(new Dictionary<string, int> { { "kills", 2 } });
		Assert.Equal(2, PlayerPrefsSerializer.Decode<Dictionary<string, int>>(code)["kills"]);
	}

	[Fact]
	public void PlayerPrefsSerializerTakesUnmarkedTypesOnlyAfterHandleNonSerializable()
	{
		// Clearing the surrogate selector makes encoding the unmarked Plain throw a
		// SerializationException. Setting the static flag afterwards lets Save and Load round-trip
		// it, and marked types still encode.
		PlayerPrefsSerializer.bf.SurrogateSelector = null;
		Assert.Throws<SerializationException>(() => PlayerPrefsSerializer.Encode(new Plain { count = 3, name = "bear" }));

		PlayerPrefsSerializer.handleNonSerializable = true;
		PlayerPrefsSerializer.Save("plain", new Plain { count = 3, name = "bear" });
		Plain plain = PlayerPrefsSerializer.Load<Plain>("plain");
		Assert.Equal(3, plain.count);
		Assert.Equal("bear", plain.name);
		Assert.Equal(7, PlayerPrefsSerializer.Decode<Progress>(PlayerPrefsSerializer.Encode(new Progress { levels = new List<int> { 7 } })).levels[0]);
	}

	/// <summary>
	/// The static counter shows how many times Singleton created the object; it is never reset
	/// here.
	/// </summary>
	public class Counted
	{
		public static int made;
		public Counted() { made++; }
	}

	[Fact]
	public void SingletonsKeepOneInstance()
	{
		Counted first = Singleton<Counted>.Instance;
		Assert.Same(first, Singleton<Counted>.Instance);
		Assert.Equal(1, Counted.made);

		// The holder is inactive, so this manager never wakes. Calling Test on it creates a
		// separate CreatedManager object that holds the instance.
		GameObject holder = new GameObject("Holder");
		holder.SetActive(false);
		holder.AddComponent<CreatedManager>().Test();
		GameObject created = GameObject.Find("CreatedManager");
		Assert.Same(created.GetComponent<CreatedManager>(), CreatedManager.Instance);

		// A second active copy is destroyed within 0.1 s and logs a message. Loading scene 9
		// afterwards keeps the same object and instance.
		new GameObject("Copy").AddComponent<CreatedManager>();
		Run("wait 0.1");
		Assert.Null(GameObject.Find("Copy"));
		Assert.Contains("Destory for SingletonMonoBehaviour", Log.ToString());
		Run("load 9", "wait 0.1");
		Assert.Same(created.GetComponent<CreatedManager>(), CreatedManager.Instance);
		Assert.Same(created, GameObject.Find("CreatedManager"));
	}

	[Fact]
	public void SingletonTestFindsTheSceneManagerBeforeItWakes()
	{
		// Builds scene 12 in code. An inactive FoundManager is reached through the Caller before
		// the Manager object exists, yet the instance resolves to the Manager, and no object named
		// FoundManager is created.
		Host.RegisterScene(12, () => {
			GameObject caller = new GameObject("Caller"), sleeping = new GameObject("Sleeping");
			sleeping.transform.parent = caller.transform;
			sleeping.SetActive(false);
			caller.AddComponent<ManagerCaller>().sleeping = sleeping.AddComponent<FoundManager>();
			new GameObject("Manager").AddComponent<FoundManager>();
		});
		Run("load 12", "wait 0.1");
		Assert.Same(Find<FoundManager>("Manager"), FoundManager.Instance);
		Assert.Null(GameObject.Find("FoundManager"));
	}

	[Fact]
	public void ProgressAndScoresReachPlayGamesWhichKeepsTheBest()
	{
		SocialApiController social = ApplicationController.GetInstance().getSocialController();
		// Sending 900 and then 400 to the same leaderboard leaves one entry at 900.
		social.SendScore("CgkItrWN-uMTEAIQAg", 900);
		social.SendScore("CgkItrWN-uMTEAIQAg", 400);
		social.SetAchievementProgress("CgkItrWN-uMTEAIQBw", 100);
		Run("click ScoreButton", "click AchievementsButton");
		Assert.Contains("Play Games leaderboards: 1\n  CgkItrWN-uMTEAIQAg 900\n", Log.ToString().Replace("\r", ""));
		Assert.Contains("Play Games achievements: 1\n  CgkItrWN-uMTEAIQBw 100%\n", Log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void ScreensEventsTimingsAndSessionsReachAnalytics()
	{
		Run("click StoryButton", "wait 1");
		Assert.Contains("screen Player Go To Story", GoogleAnalytics.Hits);
		Run("load 9", "wait 10");
		Assert.Contains("event Death: Death ZombieMelee On Level 9", GoogleAnalytics.Hits);
		Assert.Contains(GoogleAnalytics.Hits, h => h.StartsWith("time Game Session Level 9 "));
		Assert.Contains("screen Player Died", GoogleAnalytics.Hits);
		// No performance timing is sent before 60 s in scene 11. Just after 60 s one arrives,
		// showing a frame delta of 1/60.
		Run("load 11", "wait 59");
		Assert.DoesNotContain(GoogleAnalytics.Hits, h => h.StartsWith("timing"));
		Run("wait 1.1");
		Assert.Contains("timing Performance: In Game Delta 0.016666668", GoogleAnalytics.Hits);
		int before = GoogleAnalytics.Hits.Count;
		// Only hits sent after the background step are searched for the application session time.
		Run("background");
		Assert.Contains(GoogleAnalytics.Hits.Skip(before), h => h.StartsWith("time Application Session "));
	}

	[Fact]
	public void HelpersKeepTrophiesInputsAndLocalTransforms()
	{
		ApplicationController app = ApplicationController.GetInstance();
		// The duplicate "a" is ignored, the first-added order is kept, and the list is saved to
		// PlayerPrefs joined with "|".
		app.AddGainedTrophy("a");
		app.AddGainedTrophy("b");
		app.AddGainedTrophy("a");
		Assert.Equal(new[] { "a", "b" }, app.GetGainedTrophyList());
		Assert.Equal("a|b", PlayerPrefs.GetString("trophies"));

		Assert.Equal(0f, CustomInput.GetAxis("Fire"));
		CustomInput.SetAxis("Fire", 1f);
		Assert.Equal(1f, CustomInput.GetAxis("Fire"));
		CustomInput.Reset();
		Assert.Equal(0f, CustomInput.GetAxis("Fire"));

		GameObject parent = new GameObject("Parent"), child = new GameObject("Child");
		parent.transform.position = new Vector3(10f, 0f, 0f);
		parent.transform.localScale = new Vector3(3f, 3f, 3f);
		child.transform.localPosition = new Vector3(1f, 2f, 0f);
		child.transform.localScale = new Vector3(2f, 2f, 2f);
		// Although the parent sits at x 10 with scale 3, the child keeps its earlier local
		// position (1, 2, 0) and local scale 2.
		GameObjectUtils.SetParentWithoutScaleTransform(child, parent);
		Assert.Same(parent.transform, child.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 0f), child.transform.localPosition);
		Assert.Equal(new Vector3(2f, 2f, 2f), child.transform.localScale);
	}

	[Theory]
	[InlineData(null, new string[0])]
	[InlineData("", new string[0])]
	[InlineData("1|9|10", new[] { "1", "9", "10" })]
	public void SerializationUtilsSplitsWhatItJoins(string text, string[] items)
	{
		Assert.Equal(items, SerializationUtils.DeserializeSimpleStringArray(text));
		// Null and empty both split to an empty array, so the join is checked only for non-empty
		// items.
		if (items.Length > 0)
			Assert.Equal(text, SerializationUtils.SerializeSimple(items));
	}

	[Theory]
	[InlineData(59, "00:59")]
	[InlineData(3599, "59:59")]
	[InlineData(3662, "01:01:02")]
	public void FormatTimeSpanShowsHoursOnlyFromAnHour(int seconds, string text)
	{
		Assert.Equal(text, StringUtils.FormatTimeSpan(TimeSpan.FromSeconds(seconds)));
	}

	[Theory]
	[InlineData("iPhone OS 8.1.2", 8)]
	[InlineData("iPhone OS 10.0", 10)]
	[InlineData("7.1", 7)]
	[InlineData("Android OS 4.4.2 / API-19", -1)]
	public void IOSVersionIsTheMajorNumberOrMinusOne(string system, int version)
	{
		Host.OperatingSystem = system;
		Assert.Equal(version, ApplicationController.iOSVersion);
	}
}

/// <summary>
/// An empty subclass, so these tests get a static instance of their own.
/// </summary>
public class CreatedManager : SingletonMonoBehaviour<CreatedManager> { }

public class FoundManager : SingletonMonoBehaviour<FoundManager> { }

// calls Test() on its own sleeping copy while the scene's manager has not woken yet
public class ManagerCaller : MonoBehaviour
{
	public FoundManager sleeping;

	void Awake()
	{
		sleeping.Test();
	}
}
