// Parts the level scenes (1..5, 9, 10, 11) share, as the Unity level scenes hold them: the application
// objects, the in-game GUI with its menus, the prefab holder, the characters, and walls and stairs sized
// with the game's own editor tools.
using UnityEngine;
using static SceneKit;

internal static class LevelKit
{
	public const float Ground = 0f;

	// The application objects every scene holds, so each level also starts on its own; a copy in a later
	// scene destroys itself.
	public static void App()
	{
		ApplicationController app = Obj("ApplicationController").AddComponent<ApplicationController>();
		GameObject musicObject = Obj("MusicController");
		musicObject.AddComponent<AudioSource>();
		MusicController music = musicObject.AddComponent<MusicController>();
		music.menuMusic = Clip("menu", 95f);
		music.inGameMusic = Clip("ingame", 120f);
		music.victoryMusic = Clip("victory", 6f);
		app.musicController = music;
	}

	public static Material Mat(string name, int width = 256, int height = 256)
	{
		return new Material { name = name, mainTexture = Tex(name, width, height) };
	}

	// An Animator with a clip per state ("base.run"); lengths in seconds.
	public static Animator Anim(GameObject go, params (string state, float length)[] states)
	{
		Animator animator = go.AddComponent<Animator>();
		foreach ((string state, float length) s in states)
			animator.AddClip(s.state, new AnimationClip { name = s.state.Substring(5), length = s.length });
		return animator;
	}

	public static void ClipEvent(Animator animator, string state, string function, float time)
	{
		animator.stateClips[animator.stateNames.IndexOf(state)].AddEvent(new AnimationEvent { functionName = function, time = time });
	}

	// A legacy Animation playing one clip.
	public static Animation LegacyAnim(GameObject go, string clip, float length)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = clip, length = length };
		animation.AddClip(animation.clip, clip);
		return animation;
	}

	public static T Tween<T>(GameObject go, float duration, GameObject receiver = null, string message = null, bool playing = false) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = message;
		tween.enabled = playing;
		return tween;
	}

	public static TweenColor FadeIn(GameObject go, float duration, GameObject receiver = null, string message = null, bool playing = false)
	{
		TweenColor tween = Tween<TweenColor>(go, duration, receiver, message, playing);
		tween.from = new Color(1f, 1f, 1f, 0f);
		return tween;
	}

	// A wall, floor or ledge: a quad sized by WallConstructor from its bottom left corner, solid on the
	// collidable layer; shots at it reach the StaticObjectBehaviour of its root.
	public static GameObject Wall(string name, GameObject parent, float left, float bottom, float width, float height)
	{
		GameObject go = Obj(name, parent, left, bottom);
		go.layer = GameTechConstants.COLLIDABLE_LAYER;
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat("bricks");
		go.AddComponent<BoxCollider>();
		WallConstructor wall = go.AddComponent<WallConstructor>();
		wall.width = width;
		wall.height = height;
		wall.u_size = 1f;
		wall.v_size = 1f;
		wall.SetWallParameters();
		return go;
	}

	public static GameObject Level()
	{
		GameObject level = Obj("Level");
		level.AddComponent<StaticObjectBehaviour>();
		return level;
	}

	// "StairsContainer" with one column of steps standing on bottom, built by StairsConstructor; its
	// trigger box lets characters through from below.
	public static StairsConstructor Stairs(float x, float bottom, int steps)
	{
		GameObject stairs = Obj("Stairs", Obj("StairsContainer"), x, bottom);
		stairs.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
		stairs.AddComponent<MeshRenderer>().sharedMaterial = Mat("stairs");
		stairs.AddComponent<BoxCollider>().isTrigger = true;
		StairsConstructor constructor = stairs.AddComponent<StairsConstructor>();
		constructor.stairsCount = steps;
		constructor.u_size = 1f;
		constructor.v_size = 1f;
		stairs.AddComponent<StairsTrigger>();
		constructor.SetStairsParameters();
		return constructor;
	}

	public static GameObject Trigger(string name, GameObject parent, float x, float y, float w, float h)
	{
		return Box(name, parent, x, y, w, h, true);
	}

	// The fonts the labels measure their text with.
	public static UIFont Font()
	{
		return Host.Prefab("Font").AddComponent<UIFont>();
	}

	// --- The in-game GUI ---

	static GuiControlButton Control(string name, GameObject parent, string axis, float onValue, float x, float y)
	{
		GuiControlButton button = Button<GuiControlButton>(name, parent, name.Replace("Button", "").ToLowerInvariant(), x, y);
		button.axis = axis;
		button.onValue = onValue;
		return button;
	}

	static GuiOptionsButton Option(string name, GameObject parent, GuiOptionsButton.ButtonType type, float x, float y)
	{
		GuiOptionsButton button = Button<GuiOptionsButton>(name, parent, type.ToString().ToLowerInvariant(), x, y);
		button.type = type;
		return button;
	}

	static void Switch<T>(string name, GameObject parent, GuiOptionsButton.ButtonType type, float x) where T : Component
	{
		GuiOptionsButton button = Option(name, parent, type, x, 0);
		button.gameObject.AddComponent<SwitchWithSign>().sign = Sprite("OffSign", button.gameObject, "off").gameObject;
		button.gameObject.AddComponent<T>();
	}

	// "GUIController": mobile controls, pause button, common pause controls, menus, ammo, score, loading.
	public static UserGUI Gui()
	{
		GameObject go = Obj("GUIController", Obj("UI Root"));
		UserGUI gui = go.AddComponent<UserGUI>();

		GameObject controls = Obj("MobileControls", go);
		gui.mobileControlsContainer = controls;
		GameObject move = Obj("MovePanel", controls, -500, -250);
		Control("LeftButton", move, GameTechConstants.INPUT_MOVE_AXIS, -1f, -100, 0);
		Control("RightButton", move, GameTechConstants.INPUT_MOVE_AXIS, 1f, 100, 0);
		Control("UpButton", move, GameTechConstants.INPUT_AIM_AXIS, 1f, 0, 100);
		Control("DownButton", move, GameTechConstants.INPUT_AIM_AXIS, -1f, 0, -100);
		GameObject act = Obj("ActionPanel", controls, 500, -250);
		Control("JumpButton", act, GameTechConstants.INPUT_JUMP_AXIS, 1f, -100, 0);
		Control("FallButton", act, GameTechConstants.INPUT_FALL_AXIS, 1f, -100, -100);
		Control("InteractButton", act, GameTechConstants.INPUT_INTERACT_AXIS, 1f, 0, 100);
		Control("FireButton", act, GameTechConstants.INPUT_FIRE_AXIS, 1f, 100, 0);
		controls.AddComponent<MobileControlsScale>().panels = new Transform[] { move.transform, act.transform };

		gui.pauseButton = Option("PauseButton", go, GuiOptionsButton.ButtonType.Pause, 550, 300).gameObject;
		gui.commonPauseControls = Obj("CommonPauseControls", go, 0, -300);
		Switch<MusicChangeButton>("MusicButton", gui.commonPauseControls, GuiOptionsButton.ButtonType.Music, -100);
		Switch<SoundsChangeButton>("SoundButton", gui.commonPauseControls, GuiOptionsButton.ButtonType.Sound, 100);
		gui.menusContainer = Obj("Menus", go);

		GameObject ammoObject = Obj("Ammo", go, -550, 300);
		gui.ammo = ammoObject.AddComponent<AmmoIndicator>();
		gui.ammo.patronsGrid = Obj("Patrons", ammoObject).AddComponent<UIGrid>();
		gui.ammo.patronsGrid.cellWidth = 30f;
		gui.ammo.patronPrefab = Sprite("Patron", ammoObject, "patron");
		gui.ammo.normalAmmoColor = Color.white;
		gui.ammo.emtyAmmoColor = new Color(0.3f, 0.3f, 0.3f, 0.5f);

		GameObject scorePanel = Obj("ScorePanel", go, 0, 300);
		gui.scoreLabel = Label("ScoreLabel", scorePanel, "0");
		scorePanel.SetActive(false);

		gui.loadingPlaceholder = Obj("LoadingPlaceholder", go);
		Label("LoadingLabel", gui.loadingPlaceholder, "Loading...");
		gui.loadingPlaceholder.SetActive(false);
		return gui;
	}

	// The rules object with its menus; the rules class is found by name like a scene's script.
	public static GameRulesCommon Rules(string rulesClass, GameObject pause, GameObject death, GameObject win)
	{
		GameObject go = Obj("GameRules");
		pause.transform.parent = go.transform;
		death.transform.parent = go.transform;
		if (win != null)
			win.transform.parent = go.transform;
		GameRulesCommon rules = (GameRulesCommon)go.AddComponent(rulesClass);
		rules.pauseMenu = pause;
		rules.gameOverMenu = death;
		rules.winMenu = win;
		return rules;
	}

	// The pause menu shows the time played and, in a story level, its special item (black until it is taken).
	public static GameObject PauseMenu(string item = null)
	{
		GameObject menu = Obj("PauseMenu");
		CommonMenuPause pause = menu.AddComponent<CommonMenuPause>();
		Label("PauseTitle", menu, "Pause");
		pause.time = Label("TimeLabel", menu, "00:00", null);
		if (item != null)
			pause.specialItemIcon = Sprite("SpecialItemIcon", menu, item, 200, 0);
		Option("ResumeButton", menu, GuiOptionsButton.ButtonType.Resume, 0, 100);
		Option("RestartButton", menu, GuiOptionsButton.ButtonType.Restart, -150, -100);
		Option("HomeButton", menu, GuiOptionsButton.ButtonType.Home, 150, -100);
		return menu;
	}

	// A death menu: its buttons can be touched once its fade-in tween has finished.
	static GameObject DeathMenuBase(out GameObject[] buttons)
	{
		GameObject menu = Obj("DeathMenu");
		FadeIn(Sprite("DeathBackground", menu, "dark").gameObject, 0.5f, menu, "OnTweenFinish", true);
		Label("DeathTitle", menu, "You died");
		buttons = new GameObject[] {
			Option("RestartButton", menu, GuiOptionsButton.ButtonType.Restart, -150, -200).gameObject,
			Option("HomeButton", menu, GuiOptionsButton.ButtonType.Home, 150, -200).gameObject
		};
		foreach (GameObject button in buttons)
			button.GetComponent<Collider>().enabled = false;
		return menu;
	}

	public static GameObject StoryDeathMenu()
	{
		GameObject[] buttons;
		GameObject menu = DeathMenuBase(out buttons);
		StoryMenuDeath death = menu.AddComponent<StoryMenuDeath>();
		death.buttons = buttons;
		death.time = Label("TimeLabel", menu, "00:00");
		death.deathImage = Sprite("DeathImage", menu, "", 0, 100);
		return menu;
	}

	public static GameObject SurvivalDeathMenu()
	{
		GameObject[] buttons;
		GameObject menu = DeathMenuBase(out buttons);
		SurvivalMenuDeath death = menu.AddComponent<SurvivalMenuDeath>();
		death.buttons = buttons;
		death.time = Label("TimeLabel", menu, "00:00");
		death.kills = Label("KillsLabel", menu, "0");
		death.scores = Label("ScoreLabel", menu, "0");
		death.deathImage = Sprite("DeathImage", menu, "", 0, 100);
		return menu;
	}

	// The story win menu; its fade-in tween starts Ivan's animation, Next loads the next level (on level
	// 5 it opens the end-of-game panel with the rate button).
	public static GameObject WinMenu()
	{
		GameObject menu = Obj("WinMenu");
		menu.AddComponent<AudioSource>().clip = Clip("win_jingle", 2f);
		StoryMenuWin win = menu.AddComponent<StoryMenuWin>();
		FadeIn(Sprite("WinBackground", menu, "dark").gameObject, 0.5f, menu, "PlayIvanAnimation", true);
		Label("WinTitle", menu, "Level complete");
		win.scores = Label("ScoreLabel", menu, "0");
		win.time = Label("TimeLabel", menu, "00:00");
		win.specialItemIcon = Sprite("SpecialItemIcon", menu, "giftbox", 200, 0);
		TweenRotation spin = Tween<TweenRotation>(win.specialItemIcon.gameObject, 2f);
		spin.to = new Vector3(0f, 0f, 360f);
		spin.style = UITweener.Style.Loop;
		win.specialItemLabel = Label("SpecialItemLabel", menu, "Special item found!");
		win.specialItemGlow = Sprite("SpecialItemGlow", menu, "glow", 200, 0);
		win.specialItemQuestion = Label("SpecialItemQuestion", menu, "?");
		win.tweenObjects = new UITweener[] {
			FadeIn(Sprite("IvanPicture", menu, "ivan_win", -250, 0).gameObject, 1f),
			Tween<TweenRotation>(Sprite("Stars", menu, "stars", -250, 0).gameObject, 1f)
		};
		((TweenRotation)win.tweenObjects[1]).to = new Vector3(0f, 0f, 180f);
		Option("RestartButton", menu, GuiOptionsButton.ButtonType.Restart, -150, -200);
		Option("HomeButton", menu, GuiOptionsButton.ButtonType.Home, 0, -200);
		GuiOptionsButton next = Option("NextButton", menu, GuiOptionsButton.ButtonType.NextLevel, 150, -200);
		win.nextLevel = next.gameObject.AddComponent<ActionButton>();
		GameObject endPanel = Obj("GameEndPanel", menu);
		Label("GameEndLabel", endPanel, "The end. Thank you for playing!");
		win.rateButton = Button<ActionButton>("RateButton", endPanel, "rate", 0, -100);
		endPanel.SetActive(false);
		return menu;
	}

	// --- The prefab holder ---

	static GameObject Effect(string name, float duration)
	{
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<ParticleSystem>().duration = duration;
		prefab.AddComponent<ParticleSystemAutoDestroy>();
		return prefab;
	}

	// "PrefabController" with the info panel, fireball, rising number and particle effect prefabs.
	public static PrefabController Prefabs(UIFont font)
	{
		PrefabController prefabs = Obj("PrefabController").AddComponent<PrefabController>();

		GameObject panel = Host.Prefab("CharacterInfoPanel");
		CharacterInfoPanel info = panel.AddComponent<CharacterInfoPanel>();
		GameObject bubble = Obj("SpeechBubble", panel, 0, 2.2f);
		PlayerSpeechController speech = bubble.AddComponent<PlayerSpeechController>();
		speech.background = Sprite("SpeechBackground", bubble, "bubble");
		speech.text = Label("SpeechText", bubble, "");
		speech.text.font = font;
		speech.text.lineWidth = 400;
		speech.text.transform.localScale = new Vector3(16f, 16f, 1f);
		info.speechController = speech;
		info.deathController = Obj("DeathController", panel).AddComponent<PlayerDeathController>();
		prefabs.infoPanel = panel;

		GameObject fireball = Host.Prefab("Fireball");
		fireball.AddComponent<BoxCollider>().isTrigger = true;
		fireball.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		fireball.AddComponent<Rigidbody>();
		fireball.AddComponent<MeshRenderer>().sharedMaterial = Mat("fireball");
		fireball.AddComponent<FireballBehaviour>();
		prefabs.fireball = fireball;

		GameObject number = Host.Prefab("RisingNumber");
		number.AddComponent<TextMesh>();
		number.AddComponent<MeshRenderer>().sharedMaterial = Mat("digits");
		number.AddComponent<RisingNumber>();
		prefabs.risingNumber = number;

		prefabs.bricksCrashPs = Effect("BricksCrash", 1.5f);
		prefabs.fireBallCastPs = Effect("FireballCast", 0.5f);
		prefabs.shotSmokePs = Effect("ShotSmoke", 0.6f);
		prefabs.bloodSlimerPs = Effect("SlimerBlood", 1f);
		prefabs.meatDecayPs = Effect("MeatDecay", 1f);
		prefabs.meatBloodPs = Effect("MeatBlood", 0.8f);
		prefabs.bloodPs = Effect("Blood", 0.8f);
		prefabs.solidPs = Effect("WallSpray", 0.5f);
		prefabs.fireExplodePs = Effect("FireballExplode", 0.8f);
		return prefabs;
	}

	// --- Characters (pivot at the middle of their box) ---

	static GameObject Character(GameObject go, int layer, float radius, float height)
	{
		go.layer = layer;
		CharacterController controller = go.AddComponent<CharacterController>();
		controller.radius = radius;
		controller.height = height;
		go.AddComponent<AudioSource>();
		return go;
	}

	// Turned once its parts are in place (a new child keeps its world rotation).
	static T Face<T>(T character, float angle) where T : Component
	{
		character.transform.localEulerAngles = new Vector3(0f, angle, 0f);
		return character;
	}

	// The body with a head and the hands that aim (the hero's and the zombie's and fiend's rigs), or the
	// bear's bones whose head both looks and aims.
	static GameObject Body(GameObject go, bool bear)
	{
		GameObject body = Obj("body", go);
		body.AddComponent<MeshRenderer>().sharedMaterial = Mat(go.name.ToLowerInvariant());
		if (bear) {
			GameObject head = Obj("head", Obj("head_container", Obj("spine_root", Obj("bones", body)), 0, 0.4f));
			head.layer = go.layer;
			return head;
		}
		GameObject root = Obj("root", body);
		Obj("head", root, 0, 0.7f);
		return Obj("hands", root, 0, -0.12f);
	}

	static T Hero<T>(string name, float x, float y, bool bear) where T : PlayerBehaviour
	{
		GameObject go = Character(Obj(name, null, x, y), GameTechConstants.DEFAULT_LAYER, 0.5f, 2f);
		go.tag = GameTechConstants.TAG_PLAYER;
		Anim(go, ("base.idle", 2f), ("base.run", 0.8f), ("base.jump", 1f), ("base.reload", 0.25f), ("base.reloading", 0.8f),
			("base.follow", 0.8f));
		T hero = go.AddComponent<T>();
		hero.shootingSound = Clip("shot", 0.5f);
		hero.reloadingSound = Clip("reload", 0.3f);
		hero.idleSpeeches = new string[] { "idle1", "idle2", "idle3" };
		hero.shotTimeout = 0.4f;
		GameObject hands = Body(go, bear);
		GameObject shot = Obj("ShotEffect", hands, 0, 0, 0.9f);
		shot.AddComponent<ShotEffect>();
		GameObject flash = Obj("ShotFlash", shot);
		flash.AddComponent<MeshRenderer>().sharedMaterial = Mat("shot_flash", 512, 64);
		SpriteAnimation frames = flash.AddComponent<SpriteAnimation>();
		frames.endFrame = 7;
		return Face(hero, 90f);
	}

	// The hero "Ivan", tagged Player, facing right.
	public static PlayerBehaviour Ivan(float x, float y)
	{
		return Hero<PlayerBehaviour>("Ivan", x, y, false);
	}

	public static BearTestBehaviour TestBear(float x, float y)
	{
		return Hero<BearTestBehaviour>("TestBear", x, y, true);
	}

	static void EnemyClips(GameObject go, float attack, float attackDone)
	{
		Animator animator = Anim(go, ("base.idle", 2f), ("base.run", 0.8f), ("base.jump", 1f), ("base.follow", 0.8f),
			("base.attack", attack), ("base.death1", 1f), ("base.death2", 1.2f), ("base.harm", 0.3f));
		if (attackDone > 0f)
			ClipEvent(animator, "base.attack", GameTechConstants.ANIMATION_EVENT_ATTACK_DONE, attackDone);
	}

	// Enemies are made on go (a scene object under "EnemyContainer", or a prefab root), facing left.
	public static ZombieBehaviour Zombie(GameObject go)
	{
		Character(go, GameTechConstants.ENEMY_LAYER, 0.5f, 2f);
		EnemyClips(go, 0.8f, 0.5f);
		ZombieBehaviour zombie = go.AddComponent<ZombieBehaviour>();
		zombie.healthPoints = 2f;
		zombie.groundSpeed = 2.5f;
		zombie.targetAccessableReactionSound = Clip("zombie_roar", 1f);
		Body(go, false);
		return Face(zombie, 270f);
	}

	public static BearBehaviour Bear(GameObject go)
	{
		Character(go, GameTechConstants.ENEMY_LAYER, 0.6f, 1.6f);
		EnemyClips(go, 0.6f, 0f);
		BearBehaviour bear = go.AddComponent<BearBehaviour>();
		bear.healthPoints = 2f;
		bear.groundSpeed = 3.5f;
		bear.targetAccessableReactionSound = Clip("bear_roar", 1f);
		Body(go, true);
		return Face(bear, 270f);
	}

	public static FiendBehaviour Fiend(GameObject go)
	{
		Character(go, GameTechConstants.ENEMY_LAYER, 0.5f, 2f);
		EnemyClips(go, 0.7f, 0.5f);
		FiendBehaviour fiend = go.AddComponent<FiendBehaviour>();
		fiend.groundSpeed = 2f;
		fiend.fireballCastSound = Clip("fireball_cast", 0.7f);
		fiend.castSpawn = Obj("CastSpawn", Body(go, false), 0, 0, 0.6f);
		return Face(fiend, 270f);
	}

	public static SlimerEnemyBehaviour Slimer(GameObject go)
	{
		Character(go, GameTechConstants.ENEMY_LAYER, 0.5f, 1.3f);
		Anim(go, ("base.idle", 1f), ("base.run", 0.6f), ("base.jump", 0.4f), ("base.death", 0.5f));
		SlimerEnemyBehaviour slimer = go.AddComponent<SlimerEnemyBehaviour>();
		Obj("body", go).AddComponent<MeshRenderer>().sharedMaterial = Mat("slimer");
		return slimer;
	}

	public static PlayerSlimerTestBehaviour TestSlimer(float x, float y)
	{
		GameObject go = Character(Obj("TestSlimer", null, x, y), GameTechConstants.ENEMY_LAYER, 0.5f, 1.3f);
		Anim(go, ("base.idle", 1f), ("base.run", 0.6f), ("base.jump", 0.4f), ("base.death", 0.5f));
		Obj("body", go).AddComponent<MeshRenderer>().sharedMaterial = Mat("slimer");
		return go.AddComponent<PlayerSlimerTestBehaviour>();
	}

	// A bonus: its sprite hides and its effect tweens play when the hero touches it, then it goes.
	public static Treasure Treasure(GameObject parent, float x, float y, string item, int points)
	{
		GameObject go = Trigger("Treasure", parent, x, y, 1f, 1f);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = item };
		go.AddComponent<AudioSource>().clip = Clip("bonus", 1f);
		Treasure treasure = go.AddComponent<Treasure>();
		treasure.points = points;
		GameObject effect = Sprite("TreasureGlow", go, "glow").gameObject;
		effect.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
		TweenColor glow = Tween<TweenColor>(effect, 1f, go, "OnEffectFinish");
		glow.from = new Color(1f, 1f, 1f, 0f);
		Tween<TweenRotation>(effect, 1f).to = new Vector3(0f, 0f, 360f);
		treasure.effectsObject = effect;
		return treasure;
	}
}
