// Scene 11, the developers' test room: a floor under a ceiling with the bear driven by the on-screen
// controls (BearTestBehaviour, x -4) and the slimer driven by the arrow keys and Left Ctrl
// (PlayerSlimerTestBehaviour, x 4).
using UnityEngine;
using static LevelKit;

public static class TestScene
{
	public static void Build()
	{
		App();
		UIFont font = Font();
		Gui();
		Rules("GameRulesCommon", PauseMenu(), StoryDeathMenu(), null);
		Prefabs(font);

		GameObject ground = Level();
		Wall("WallLeft", ground, -11f, -6f, 1f, 16f);
		Wall("Ground", ground, -10f, -6f, 20f, 6f);
		Wall("WallRight", ground, 10f, -6f, 1f, 16f);
		Wall("Ceiling", ground, -10f, 4f, 20f, 0.5f);
		Stairs(8f, 0f, 6);

		TestBear(-4f, 1.05f);
		TestSlimer(4f, 0.7f);
	}
}
