// Survival levels 9 and 10: an arena (x -20..20, ground top at y 0) with the hero in the middle, a
// stairs column up to a ledge on the left, a bonus worth points, and enemy generators at both ends that
// spawn prefab enemies up to their maximum. Level 10 has a ceiling and spawns slimers instead of the bear.
using UnityEngine;
using static SceneKit;
using static LevelKit;

public static class SurvivalScene
{
	public static void Build()
	{
		bool second = Application.loadedLevel == 10;
		App();
		UIFont font = Font();
		Gui();
		Rules("GameRulesSurvival", PauseMenu(), SurvivalDeathMenu(), null);
		Prefabs(font);

		GameObject ground = Level();
		Wall("WallLeft", ground, -21f, -6f, 1f, 16f);
		Wall("Ground", ground, -20f, -6f, 40f, 6f);
		Wall("WallRight", ground, 20f, -6f, 1f, 16f);
		Wall("Ledge", ground, -14f, 2.11f, 5.5f, 0.5f);
		if (second)
			Wall("Ceiling", ground, -20f, 5f, 40f, 0.5f);
		Stairs(-8f, 0f, 9);

		Ivan(0f, 1.05f);
		Treasure(null, 8f, 1f, "bonus_vodka", 500);
		Obj(GameSingletons.ENEMY_CONTAINER_NAME);

		Generator("ZombieGenerator", -17f, Zombie(Host.Prefab("Zombie")).gameObject, second ? 2 : 3, 4f, false);
		if (second)
			Generator("SlimerGenerator", 17f, Slimer(Host.Prefab("Slimer")).gameObject, 2, 6f, true);
		else
			Generator("BearGenerator", 17f, Bear(Host.Prefab("Bear")).gameObject, 1, 10f, true);
	}

	// A gate standing on the ground: its animation opens it, the enemy steps out at its foot.
	static void Generator(string name, float x, GameObject asset, int max, float interval, bool skipFirst)
	{
		GameObject go = Trigger(name, null, x, 1.5f, 2f, 3f);
		LegacyAnim(go, "gate_open", 0.5f);
		EnemyGenerator generator = go.AddComponent<EnemyGenerator>();
		generator.asset = asset;
		generator.maxEnemies = max;
		generator.generationInterval = interval;
		generator.skipFirst = skipFirst;
		generator.generationYOffset = 0.05f;
	}
}
