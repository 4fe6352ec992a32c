// Story levels 1..5 (Application.loadedLevel tells which): one layout along x. Ground top at y 0 up to
// x 52, then 2.5 lower to the exit. From the start (x 0) walking right meets the speech area (3..6), the
// sign (8..10), the closet (12), the jumper (16..18) that takes him up to the level's special item (17, 5) and a crumbling
// floor, the zombie's floor (21.9..33.9), the bear's (34.8..44.8), the drop at 52, the fiend's floor
// (56.9..66), the slimer's tunnel (66.9..76.9) and the exit (86). Left of the start: the stairs (x -4) up
// to a ledge with spikes (x -11), and under it the lava creeping in from x -30.
using UnityEngine;
using static SceneKit;
using static LevelKit;

public static class StoryScene
{
	// the special item of each level, as the win menu shows it
	static readonly string[] Items = { "giftbox", "bonus_vodka", "crowbar", "sat", "dave_cap", "toy_bear" };

	public static void Build()
	{
		string item = Items[Mathf.Clamp(Application.loadedLevel, 0, 5)];
		App();
		UIFont font = Font();
		UserGUI gui = Gui();
		AchievementIndicator(gui.gameObject);
		Rules("GameRulesStory", PauseMenu(item), StoryDeathMenu(), WinMenu());
		Prefabs(font);

		GameObject ground = Level();
		Wall("WallLeft", ground, -41f, -6f, 1f, 16f);
		Wall("Ground", ground, -40f, -6f, 61f, 6f);
		Wall("GroundZombie", ground, 21.9f, -6f, 12f, 6f);
		Wall("GroundBear", ground, 34.8f, -6f, 10f, 6f);
		Wall("GroundEnd", ground, 45.7f, -6f, 6.3f, 6f);
		Wall("GroundLanding", ground, 52f, -6f, 4f, 3.5f);
		Wall("GroundFiend", ground, 56.9f, -6f, 9.1f, 3.5f);
		Wall("GroundTunnel", ground, 66.9f, -6f, 10f, 3.5f);
		Wall("TunnelCeiling", ground, 66.9f, -0.4f, 10f, 0.5f);
		Wall("GroundExit", ground, 77.8f, -6f, 12.2f, 3.5f);
		Wall("WallRight", ground, 90f, -6f, 1f, 16f);
		EnemyBarrier("SlimerBarrierLeft", ground, 66.35f, -6f, 5.6f);
		EnemyBarrier("SlimerBarrierRight", ground, 77.25f, -6f, 5.6f);
		Wall("Ledge", ground, -16f, 2.4f, 11.4f, 0.5f);
		GameObject crumbling = Wall("CrumblingFloor", ground, 18f, 3.5f, 3f, 0.3f);
		crumbling.AddComponent<DisappearingFloor>().timeToDisappear = 30f;

		Stairs(-4f, 0f, 10);
		Trigger("Spikes", ground, -11f, 3.15f, 1f, 0.5f).AddComponent<Trap>().deathType = DeathType.Spikes;
		GameObject lava = Trigger("Lava", null, -30f, 1.05f, 2f, 2f);
		lava.AddComponent<MeshRenderer>().sharedMaterial = Mat("lava");
		lava.AddComponent<TexMover>().moveSpeedVector = new Vector2(0.1f, 0.05f);
		MovingTrap lavaTrap = lava.AddComponent<MovingTrap>();
		lavaTrap.moveVector = new Vector3(0.15f, 0f, 0f);
		lavaTrap.deathType = DeathType.Lava;

		Ivan(0f, 1.05f);

		SpeechArea auto = Trigger("SpeechArea", null, 4.5f, 1.55f, 3f, 3f).AddComponent<SpeechArea>();
		auto.type = SpeechArea.SpeachAreaType.Auto;
		auto.waiting = 0.3f;
		auto.playOnce = true;
		auto.speeches = new string[] { "speech2" };
		GameObject sign = Trigger("SpeechSign", null, 9f, 1.55f, 2f, 3f);
		sign.tag = InteractiveObject.INTERACTIVE_OBJECT_TAG;
		SpeechArea signSpeech = sign.AddComponent<SpeechArea>();
		signSpeech.type = SpeechArea.SpeachAreaType.Interractive;
		signSpeech.speeches = new string[] { "speech1" };
		GameObject closet = Trigger("Closet", null, 12f, 1.3f, 1f, 2.5f);
		closet.tag = InteractiveObject.INTERACTIVE_OBJECT_TAG;
		LegacyAnim(closet, "closet_open", 1f);
		closet.AddComponent<Closet>();
		Treasure(null, 17f, 5f, item, 0);
		Trigger("Jumper", null, 17f, 1.55f, 2f, 3f).AddComponent<Jumper>();

		GameObject splatter = Obj("BloodSplatter", null, 25f, 1.5f);
		BloodSplatter blood = splatter.AddComponent<BloodSplatter>();
		blood.splatters = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			blood.splatters[i] = Obj("Splatter" + (i + 1), splatter);
			blood.splatters[i].AddComponent<Projector>().material = Mat("blood" + (i + 1));
		}

		GameObject enemies = Obj(GameSingletons.ENEMY_CONTAINER_NAME);
		Zombie(Obj("Zombie", enemies, 30f, 1.05f));
		Bear(Obj("Bear", enemies, 41f, 0.85f));
		Fiend(Obj("Fiend", enemies, 62f, -1.45f));
		Slimer(Obj("Slimer", enemies, 72f, -1.8f));

		Trigger("NextLevelArea", null, 86f, -1f, 2f, 3f).AddComponent<NextLevelArea>();
	}

	// An invisible wall in a gap that keeps the slimer's jumps inside its tunnel; the hero's layer passes
	// through it (the project's layer collision matrix).
	const int EnemyBarrierLayer = 17;

	static void EnemyBarrier(string name, GameObject parent, float left, float bottom, float height)
	{
		Physics.IgnoreLayerCollision(GameTechConstants.DEFAULT_LAYER, EnemyBarrierLayer);
		Box(name, parent, left + 0.1f, bottom + height / 2f, 0.2f, height, false, EnemyBarrierLayer);
	}

	// The achievement banner: it swings in, its texts fade in, and after its time they fade out.
	static void AchievementIndicator(GameObject parent)
	{
		GameObject go = Obj("AchivmentIndicator", parent, 0, 200);
		AchivmentIndicator indicator = go.AddComponent<AchivmentIndicator>();
		indicator.header = Label("Header", go, "Achievement");
		indicator.achivmentName = Label("AchivmentName", go, "", "level" + Application.loadedLevel);
		indicator.achivmentSprite = Sprite("AchivmentSprite", go, "trophy", -150, 0);
		foreach (UIWidget text in new UIWidget[] { indicator.header, indicator.achivmentName }) {
			text.color = new Color(1f, 1f, 1f, 0f);
			FadeIn(text.gameObject, 0.5f);
		}
		FadeIn(indicator.achivmentSprite.gameObject, 0.5f, null, null, true);
		TweenRotation swing = Tween<TweenRotation>(go, 0.5f, go, "OnMoveFinish", true);
		swing.from = new Vector3(90f, 0f, 0f);
	}
}
