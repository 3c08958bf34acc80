/*
 * Builds every scene of the game in code and registers each builder with Engine under its scene
 * name, so that loading a scene runs its builder. Small helpers make nodes, renderers, colliders,
 * buttons, text meshes, clips and sounds. The scene builders wire the project's components
 * together through their public fields, and hand finished objects to Engine.Prefab so that menus
 * and race logic can spawn them later. One set of layer numbers links buttons, the swipe area and
 * ground to the camera masks and input masks that look for them. Each race level builds the same
 * tunnel and differs only in its points multiplier.
 */
using UnityEngine;

/// <summary>
/// What the game's scene files would hold, built in code: each scene's objects with the project's
/// own components and their fields. Menus and the HUD sit on a plane at UiZ in front of the
/// player's orthographic menu camera, one world unit a pixel; the race runs along +z.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// MakeButton puts buttons on ButtonLayer, the level menu's swipe area uses SwipeLayer, and the
	/// floor and ceiling use GroundLayer. The menu camera, MenuInput, the cart's groundMask and the
	/// game camera each select from these layers by mask. Host.Locate only reports an object that
	/// an enabled camera draws on its layer, so a button outside every camera's mask cannot be
	/// tapped.
	/// </summary>
	public const int ButtonLayer = 8, SwipeLayer = 9, GroundLayer = 10;
	/// <summary>
	/// The menu camera sits at UiZ - 10 with farClipPlane 100, which puts this plane 10 units in
	/// front of it. In-race menus at UiZ - 1 and help screens at UiZ - 2 sit one and two units
	/// nearer to the camera.
	/// </summary>
	public const float UiZ = -5000;
	/// <summary>
	/// Register adds Level1 to Level32 after the story scene Level0, and the level menu is given
	/// LevelCount + 1 = 33 buttons so that the story has a button too.
	/// </summary>
	public const int LevelCount = 32;

	/// <summary>Registers the scenes in build order.</summary>
	public static void Register()
	{
		// Scenes are added in order, and Host.Start loads scene 0, so Splash must stay first;
		// Ending follows the last race level.
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Level0", Story);
		for (int i = 1; i <= LevelCount; i++)
		{
			// A for loop shares one variable across all its iterations, so each lambda needs its
			// own copy. Without this copy, every race scene would build level 33, the loop
			// variable's value once the loop ends.
			int level = i;
			Engine.AddScene("Level" + level, () => Race(level));
		}
		Engine.AddScene("Ending", Ending);
	}

	// ---- building blocks ----

	static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// The position below is set after parenting, so x, y and z are local to the parent; with
		// no parent they are a world position.
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component
	{
		return o.AddComponent<T>();
	}

	/// <summary>
	/// A node with a MeshRenderer; Host.Screen lists such objects while their renderer is enabled.
	/// </summary>
	static GameObject Visual(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = Node(name, parent, x, y, z);
		Add<MeshRenderer>(o);
		return o;
	}

	/// <summary>
	/// The collider's size is in local units around its centre; pickups and zones pass trigger =
	/// true, while buttons, the floor and the cart stay solid.
	/// </summary>
	static BoxCollider Box(GameObject o, float w, float h, float d, bool trigger = false)
	{
		BoxCollider box = Add<BoxCollider>(o);
		box.size = new Vector3(w, h, d);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The button is a visual on ButtonLayer with a box one unit deep, and Host.Locate taps at that
	/// box's centre. Gallery surfaces, pad buttons and the dwarf's belly pass oneClick = false.
	/// </summary>
	static Button MakeButton(string name, GameObject parent, float x, float y, float w = 160, float h = 80, bool oneClick = true)
	{
		GameObject o = Visual(name, parent, x, y);
		o.layer = ButtonLayer;
		Box(o, w, h, 1);
		Button button = Add<Button>(o);
		button.oneClick = oneClick;
		return button;
	}

	/// <summary>
	/// Only a TextMesh is added here, with no renderer; Host.Screen lists it by its text all the
	/// same.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		TextMesh mesh = Add<TextMesh>(Node(name, parent, x, y));
		mesh.text = text;
		return mesh;
	}

	static AnimationClip Clip(string name, float length = 0.5f, string eventName = null, float eventTime = 0)
	{
		// With an eventName, the clip gets one event that calls that function at eventTime
		// seconds; for example, Medal's drop fires OnHitTheSurface at 0.3 s of its 0.4 s clip.
		AnimationClip clip = new AnimationClip { name = name, length = length };
		if (eventName != null)
			clip.AddEvent(new AnimationEvent { functionName = eventName, time = eventTime });
		return clip;
	}

	static Animation Anim(GameObject o, bool playAutomatically, params AnimationClip[] clips)
	{
		Animation anim = Add<Animation>(o);
		anim.playAutomatically = playAutomatically;
		foreach (AnimationClip clip in clips)
			anim.AddClip(clip, clip.name);
		// The first clip becomes the default clip; Exit and the menus that reuse its result rely
		// on this to reach the MenuExit clip.
		anim.clip = clips.Length > 0 ? clips[0] : null;
		return anim;
	}

	static AudioSource Source(GameObject o)
	{
		AudioSource source = Add<AudioSource>(o);
		// This clip is named after its object and is a separate instance from the one that Sound
		// puts in the handler's sounds array.
		source.clip = new AudioClip { name = o.name, length = 1 };
		return source;
	}

	static T Sound<T>(string name, GameObject parent) where T : AudioHandler
	{
		GameObject o = Node(name, parent);
		Source(o);
		T handler = Add<T>(o);
		// The handler gets a single clip with the node's name, next to an AudioSource made by
		// Source on the same node.
		handler.sounds = new[] { new AudioClip { name = name, length = 1 } };
		return handler;
	}

	static AnimationCurve Ramp(float time, float value)
	{
		// A curve from 0 at time 0 up to value at time; the directional pad's Ramp(0.3f, 3)
		// reaches 3 after 0.3 s.
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(time, value));
	}

	static GameObject Loader()
	{
		// Every scene builds its own loader prefab, and every menu and logic component in that
		// scene gets this one object.
		GameObject o = Node("LevelLoader");
		Add<LevelLoader>(o);
		return Engine.Prefab(o);
	}

	/// <summary>A menu's exit animation, which TransitionAnimation plays on OnTransitionOut.</summary>
	static Animation Exit(GameObject menu)
	{
		// WorldMenu and LevelMenu use the returned Animation as their animationRoot, and its clip
		// as their exitAnimation.
		Animation anim = Anim(menu, false, Clip("MenuExit"));
		Add<TransitionAnimation>(menu).exitAnimation = anim.clip;
		return anim;
	}

	/// <summary>The player: profile, touch and menu input with the menu camera, and the click
	/// sound that Button finds under "Player(Clone)".</summary>
	static GameObject Player(out PlayerProfile profile)
	{
		GameObject player = Node("Player");
		profile = Add<PlayerProfile>(player);
		MenuInput input = Add<MenuInput>(player);
		input.touchInput = Add<TouchInput>(player);
		// The masks are single bits built from the same constants used on the objects, so
		// MenuInput can only hit buttons on ButtonLayer and the swipe area on SwipeLayer.
		input.buttonMask = 1 << ButtonLayer;
		input.swipeAreaMask = 1 << SwipeLayer;
		// The camera is a child of the player, 10 units behind the UI plane; it is not rotated, so
		// it faces +z toward UiZ.
		Camera camera = Add<Camera>(Node("MenuCamera", player, 0, 0, UiZ - 10));
		camera.orthographic = true;
		// An orthographic size is half the visible height in world units, so half the screen
		// height gives one unit a pixel; with a height of 768, for example, the size is 384.
		camera.orthographicSize = Screen.height / 2;
		camera.farClipPlane = 100;
		// This camera draws only buttons and the swipe area, so logos and text on the default
		// layer are not in its mask.
		camera.cullingMask = (1 << ButtonLayer) | (1 << SwipeLayer);
		input.menuCamera = camera;
		AudioHandlerExtended click = Sound<AudioHandlerExtended>("ClickSound", player);
		// The click handler's source is set to the AudioSource that Sound created on the same
		// ClickSound node.
		click.source = click.GetComponent<AudioSource>();
		return player;
	}

	static Gallery MakeGallery(GameObject o, string surfaceName, params string[] images)
	{
		Gallery gallery = Add<Gallery>(o);
		gallery.images = images;
		// The surface is a full-screen button that is not one-click, and its MeshRenderer doubles
		// as the gallery's surface.
		gallery.surfaceButton = MakeButton(surfaceName, o, 0, 0, Screen.width, Screen.height, false);
		gallery.surface = gallery.surfaceButton.GetComponent<MeshRenderer>();
		return gallery;
	}

	// ---- scenes ----

	static void Splash()
	{
		GameObject splash = Node("Splash");
		// The splash screen reads settings from a PlayerProfile on its own object, because the
		// splash scene builds no Player.
		Add<SplashScreen>(splash).playerSettings = Add<PlayerProfile>(splash);
		Visual("SplashLogo", splash, 0, 0, UiZ);
	}

	static void Menu()
	{
		GameObject loader = Loader();
		// World2Menu is an empty prefab; it is what the World2 button's worldObject points at.
		GameObject world2 = Engine.Prefab(Node("World2Menu"));
		// All three menus share one position on the UI plane and are chained through their fields:
		// start leads to world, world to level, and back again.
		GameObject startScreen = Node("StartScreen", null, 0, 0, UiZ);
		GameObject worldMenu = Node("WorldMenu", null, 0, 0, UiZ);
		GameObject levelMenu = Node("LevelMenu", null, 0, 0, UiZ);

		StartScreenMenu start = Add<StartScreenMenu>(startScreen);
		Add<OpenClikStart>(startScreen);
		Exit(startScreen);
		start.startButton = MakeButton("StartButton", startScreen, 0, -150);
		start.leaderboardButton = MakeButton("LeaderboardButton", startScreen, 0, -270);
		start.mainMenuObject = worldMenu;
		start.slideInAnimation = Clip("SlideIn");
		start.logoExitAnimation = Clip("LogoExit");
		start.logoAnimation = Anim(Visual("Logo", startScreen, 0, 150), false, start.logoExitAnimation);
		GameObject points = Node("GamePoints", startScreen, 300, 330);
		start.gamePoints = Add<LevelCompleteGamePointsText>(points);
		start.gamePoints.textMesh = Add<TextMesh>(points);

		WorldMenu world = Add<WorldMenu>(worldMenu);
		world.animationRoot = Exit(worldMenu);
		world.exitAnimation = world.animationRoot.clip;
		GameObject worldButtons = Node("WorldButtons", worldMenu);
		world.buttonRoot = worldButtons.transform;
		// The back link points at the start screen object, which is made a prefab further down
		// along with the other menus.
		world.startMenuPrefab = startScreen;
		world.backButton = MakeButton("BackButton", worldMenu, -400, -320);
		world.worldButtons = new[]
		{
			new WorldButton { button = MakeButton("World1Button", worldButtons, -200, 0), worldObject = levelMenu },
			new WorldButton { button = MakeButton("World2Button", worldButtons, 200, 0), worldObject = world2 },
		};

		LevelMenu levels = Add<LevelMenu>(levelMenu);
		levels.animationRoot = Exit(levelMenu);
		levels.exitAnimation = levels.animationRoot.clip;
		// The swipe area sits one unit further from the menu camera than the level buttons and
		// covers the whole screen, so the buttons are nearer the camera along any ray through
		// them.
		GameObject swipe = Node("SwipeArea", levelMenu, 0, 0, 1);
		swipe.layer = SwipeLayer;
		Box(swipe, Screen.width, Screen.height, 1);
		GameObject scroll = Node("ScrollRoot", levelMenu);
		SwipeArea swiper = Add<SwipeArea>(swipe);
		swiper.scrollRoot = scroll.transform;
		// Pages are 1024 apart at x = 0, 1024 and 2048, so the largest scroll position equals the
		// last page's offset.
		swiper.maxScrollPosition = 2048;
		swiper.swipes = new Transform[3];
		for (int page = 0; page < 3; page++)
			swiper.swipes[page] = Node("Page" + page, scroll, page * 1024).transform;
		// The buttons hang under ScrollRoot, so they move with the swipe.
		GameObject buttonRoot = Node("LevelButtons", scroll, -300, 200);
		levels.buttonRoot = buttonRoot.transform;
		levels.startPosition = buttonRoot.transform;
		levels.swiper = swiper;
		levels.backButton = MakeButton("BackButton", levelMenu, -400, -320);
		levels.mainMenuObject = worldMenu;
		levels.levelButtonToSpawn = LevelButton();
		// At 4 buttons a row and 3 rows a page, 12 fit on a page, so 33 buttons fill three pages
		// as 12, 12 and 9, matching the three swipe pages.
		levels.numberOfLevels = LevelCount + 1;
		levels.startLevelId = 0;
		levels.levelsPerRow = 4;
		levels.rowsPerPage = 3;
		// Each cell is 200 by 150, and LevelButton makes buttons of 180 by 130, which leaves 20
		// units between them.
		levels.buttonWidth = 200;
		levels.buttonHeight = 150;
		levels.pageWidth = 1024;
		levels.levelLoaderPrefab = loader;
		levels.world = 1;

		// The menus are made prefabs only after every field that refers to them has been set.
		Engine.Prefab(startScreen);
		Engine.Prefab(worldMenu);
		Engine.Prefab(levelMenu);

		PlayerProfile profile;
		GameObject player = Player(out profile);
		PlayerUi ui = Add<PlayerUi>(player);
		// Only the start screen and the level menu are listed here; the world menu is not.
		ui.menuObjects = new[] { startScreen, levelMenu };
		ui.playerSettings = profile;
		// The player goes to MenuFrontend as a prefab, with PlayerUi already on it.
		Add<MenuFrontend>(Node("MenuFrontend")).player = Engine.Prefab(player);
	}

	static GameObject LevelButton()
	{
		GameObject o = MakeButton("LevelButton", null, 0, 0, 180, 130).gameObject;
		LevelSelectButton select = Add<LevelSelectButton>(o);
		// Each gold and silver medal pair shares one position: score medals sit on the left, boost
		// medals on the right.
		select.scoreGoldMedal = Visual("ScoreGoldMedal", o, -50, -40);
		select.scoreSilverMedal = Visual("ScoreSilverMedal", o, -50, -40);
		select.boostGoldMedal = Visual("BoostGoldMedal", o, 50, -40);
		select.boostSilverMedal = Visual("BoostSilverMedal", o, 50, -40);
		select.locked = Visual("Locked", o);
		select.unlocked = Visual("Unlocked", o);
		select.story = Visual("Story", o);
		select.number = Text("Number", o, 0, 20);
		// This is a prefab with no parent; the level menu gets it as levelButtonToSpawn.
		return Engine.Prefab(o);
	}

	static void Story()
	{
		GameObject loader = Loader();
		// The story gallery shows three pages through a full-screen StorySurface button on the UI
		// plane.
		Gallery gallery = MakeGallery(Node("Gallery", null, 0, 0, UiZ), "StorySurface", "Story/Page1", "Story/Page2", "Story/Page3");
		PlayerProfile profile;
		GameObject player = Player(out profile);
		StoryLogic logic = Add<StoryLogic>(player);
		logic.playerSettings = profile;
		logic.levelLoaderPrefab = loader;
		StoryLevel story = Add<StoryLevel>(Node("StoryLevel"));
		story.gallery = gallery;
		// StoryLogic is added to the player before the player is made the prefab that StoryLevel
		// gets.
		story.logicContent = Engine.Prefab(player);
	}

	static void Ending()
	{
		GameObject loader = Loader();
		GameObject ending = Node("EndingScreen", null, 0, 0, UiZ);
		Text("Credits", ending, 0, 200, "The end");
		MakeButton("QuitButton", ending, 0, -250);
		PlayerProfile profile;
		GameObject player = Player(out profile);
		EndingLevelLogic logic = Add<EndingLevelLogic>(player);
		logic.playerSettings = profile;
		logic.levelLoaderPrefab = loader;
		// As in Story, the logic component goes on the player before it becomes the level's
		// logicContent prefab.
		Add<EndingLevel>(Node("EndingLevel")).logicContent = Engine.Prefab(player);
	}

	// ---- a race ----

	/// <summary>Along z: gold from 10, a mega gold at 24, boosts at 30 and 45, a free stretch, gravity
	/// turned at 100 with a ceiling up to 150 and turned back at 140, the platform camera from 170
	/// to 200, the end at 230. The floor is 8 wide, 5 below the axis.</summary>
	static void Race(int level)
	{
		GameObject loader = Loader();
		GameObject geometry = Node("_LEVELGEOMETRY");
		// The floor's centre is at z 165 and it is 340 long, so it runs from z -5 to 335. Its top
		// at y -5 is where the cart starts.
		GameObject floor = Visual("Floor", geometry, 0, -5.5f, 165);
		floor.layer = GroundLayer;
		Box(floor, 8, 1, 340);
		// The ceiling's centre is at z 125 and it is 50 long, so it spans z 100 to 150. Its
		// underside at y 5 mirrors the floor top.
		GameObject ceiling = Visual("Ceiling", geometry, 0, 5.5f, 125);
		ceiling.layer = GroundLayer;
		Box(ceiling, 8, 1, 50);
		for (int i = 0; i < 6; i++)
			Pickup<Gold>("Gold" + i, geometry, -4.5f, 10 + 2 * i, EffectPool.EffectType.PickupGold);
		// Pickup returns the typed component so that type-specific fields such as goldCount can be
		// set.
		Pickup<MegaGold>("MegaGold", geometry, -4.5f, 24, EffectPool.EffectType.PickupGold).goldCount = 5;
		Pickup<SpeedBoost>("SpeedBoost0", geometry, -4.5f, 30, EffectPool.EffectType.PickupSpeedBoost);
		Pickup<SpeedBoost>("SpeedBoost1", geometry, -4.5f, 45, EffectPool.EffectType.PickupSpeedBoost);
		Pickup<GravityChange>("GravityChange", geometry, -4.5f, 100, EffectPool.EffectType.PickupGravityField);
		Add<GravityChangeTrigger>(Zone("GravityChangeTrigger", geometry, 140));
		Add<PlatformCameraTrigger>(Zone("PlatformCameraStart", geometry, 170));
		Add<PlatformCameraTrigger>(Zone("PlatformCameraEnd", geometry, 200));
		Add<EndOfLevel>(Zone("EndOfLevel", geometry, 230));
		WorldTriggers(geometry);

		// The multiplier grows by half a point a level: Level1 gets 1.5 and Level32 gets 17.
		Add<LevelInfo>(Node("LevelInfo")).gamePointsMultiplier = 1 + 0.5f * level;
		EffectPool pool = Add<EffectPool>(Node("EffectPool"));
		pool.pickupGold = Effect("GoldEffect");
		pool.pickupSpeedBoost = Effect("SpeedBoostEffect");
		pool.pickupGravityField = Effect("GravityFieldEffect");

		PlayerProfile profile;
		// The player is built here but handed to Level as a prefab, next to the level content
		// below.
		GameObject player = Engine.Prefab(Player(out profile));
		Level scene = Add<Level>(Node("Level"));
		scene.player = player;
		scene.levelContent = LevelContent(loader);
	}

	static T Pickup<T>(string name, GameObject parent, float y, float z, EffectPool.EffectType effect) where T : Pickup
	{
		// Pickups sit half a unit above the floor top at y -5, so the cart's collider passes
		// through their trigger.
		GameObject o = Visual(name, parent, 0, y, z);
		Box(o, 1.5f, 1, 1, true);
		// Each pickup names the effect type that the EffectPool fields set in Race supply.
		Add<PickupEffectSpawner>(o).effectTypeToSpawn = effect;
		return Add<T>(o);
	}

	/// <summary>A trigger across the whole tunnel.</summary>
	static GameObject Zone(string name, GameObject parent, float z)
	{
		GameObject o = Node(name, parent, 0, 0, z);
		// A 16 by 16 trigger is wider than the 8-wide floor and taller than the 10 units between
		// floor and ceiling, so a cart on either surface crosses it.
		Box(o, 16, 16, 1, true);
		return o;
	}

	static GameObject Effect(string name)
	{
		GameObject o = Node(name);
		Add<Effect>(o);
		Add<ParticleSystem>(o);
		Anim(o, false, Clip("Burst"));
		Sound<AudioHandler>("EffectSound", o);
		return Engine.Prefab(o);
	}

	/// <summary>The level's world triggers and effects, and the settings they work on.</summary>
	static void WorldTriggers(GameObject geometry)
	{
		// Settings is a root node, not under _LEVELGEOMETRY, and holds the race-wide components.
		GameObject settings = Node("Settings");
		Add<InitialFogSettings>(settings).initialColor = Color.gray;
		Add<SquishySettings>(settings);
		Add<RaceTimer>(settings);
		Add<GoogleStart>(settings);
		AudioSource music = Source(Node("Music", settings));
		// The music source is found by this tag elsewhere, so the tag must stay.
		music.tag = "IngameMusic";
		// The music trigger at z 5 and the tutorial trigger at z 8 come before the first gold at z
		// 10.
		Add<TriggerMusic>(Zone("MusicTrigger", geometry, 5)).music = music;

		TutorialManager tutorial = Add<TutorialManager>(Node("Tutorial", settings, 0, 0, UiZ));
		tutorial.tutorialAnimations = new[] { Anim(Visual("TutorialSwipe", tutorial.gameObject), false, Clip("Swipe")) };
		Add<TutorialTrigger>(Zone("TutorialTrigger", geometry, 8)).tutorialManager = tutorial;

		Add<FogTrigger>(Zone("FogTrigger", geometry, 50)).targetColor = new Color(0.2f, 0.1f, 0.1f);
		SquishyTrigger squishy = Add<SquishyTrigger>(Zone("SquishyTrigger", geometry, 70));
		squishy.curve = Ramp(1, 1);
		squishy.cameraOffset = new Vector3(0, 2, 60);
		// The trigger at z 55 sits two units before the crusher it drives at z 57.
		Add<AnimationTrigger>(Zone("CrusherTrigger", geometry, 55)).targetAnimation = Anim(Visual("Crusher", geometry, 0, 4, 57), true, Clip("Crush"));
		GameObject sparks = Node("Sparks");
		Add<ParticleSystem>(sparks);
		// The sparks trigger at z 110 falls within the ceiling stretch from 100 to 150.
		Add<EffectTrigger>(Zone("SparksTrigger", geometry, 110)).effectPrefab = Engine.Prefab(sparks);

		SpriteSheet torch = Add<SpriteSheet>(Visual("Torch", geometry, 3, 0, 40));
		torch._uvTieX = 4;
		torch._uvTieY = 2;
		AnimationRandomizer bats = Add<AnimationRandomizer>(Node("Bats", geometry, 0, 3, 90));
		// Both randomized clips and both bats use the one Flap clip of 1 s.
		bats.clipToRandomize1 = Clip("Flap", 1);
		bats.clipToRandomize2 = bats.clipToRandomize1;
		bats.animationObject1 = Anim(Visual("Bat1", bats.gameObject), false, bats.clipToRandomize1);
		bats.animationObject2 = Anim(Visual("Bat2", bats.gameObject), false, bats.clipToRandomize1);

		GameObject fps = Node("FPS", settings);
		// The GUIText makes Host.Screen list the FPS node by its text.
		Add<GUIText>(fps);
		Add<HUDFPS>(fps);
		AudioHandler theme = Sound<AudioHandler>("Theme", settings);
		Add<PlayOnAwakeUnique>(theme.gameObject).audioHandler = theme;
		// The theme's listener setting acts on the AudioSource that Sound put on the theme's own
		// node.
		Add<IgnoreListenerVolume>(theme.gameObject).ignoreListener = theme.GetComponent<AudioSource>();
		Sound<AudioHandler>("Ambience", settings);
		// This target is a name string and has to match the Ambience node made just above.
		Add<AudioEffectPlay>(Node("AmbienceStart", settings)).targetByName = "Ambience";
		Sound<AudioHandler>("VoiceOver", settings);
		GameObject intro = Node("VoiceOverCue", settings);
		// The Intro clip plays by itself and sends a Play event at 0.2 s of its 0.5 s, on the same
		// node as AudioVOPlay, whose target is the VoiceOver node by name.
		Anim(intro, true, Clip("Intro", 0.5f, "Play", 0.2f));
		Add<AudioVOPlay>(intro).targetAudioHandler = "VoiceOver";
	}

	static GameObject LevelContent(GameObject loader)
	{
		// The content root sits on the UI plane, so the HUD and its buttons under it share the
		// plane with the menus.
		GameObject content = Node("LevelContent", null, 0, 0, UiZ);
		LevelContent levelContent = Add<LevelContent>(content);
		PipeControl pipe = Add<PipeControl>(Node("PipeControl", content));
		pipe.rotationSpeed = 10;
		RaceLogic logic = Add<RaceLogic>(Node("RaceLogic", content));
		logic.levelLoaderPrefab = loader;
		// RaceLogic gets the cart and camera rig as prefabs to spawn, not as live objects.
		logic.cartToSpawn = Cart();
		logic.cameraToSpawn = CameraRig();
		levelContent.raceLogic = logic;

		GameObject hudObject = Node("Hud", content);
		Hud hud = Add<Hud>(hudObject);
		hud.raceLogic = logic;
		// RaceLogic and Hud point at each other, so both fields must be set.
		logic.hud = hud;
		GameObject raceHud = Node("RaceHud", hudObject);
		hud.raceHud = raceHud.transform;
		hud.goldIconAnimationClip = Clip("Bounce");
		hud.goldIconAnimation = Anim(Visual("GoldIcon", raceHud, -480, 330), false, hud.goldIconAnimationClip);
		hud.goldText = Text("GoldText", raceHud, -440, 330, "0");
		// The boost icon reuses the gold icon's Bounce clip.
		hud.boostIconAnimationClip = hud.goldIconAnimationClip;
		hud.boostIconAnimation = Anim(Visual("BoostIcon", raceHud, -340, 330), false, hud.boostIconAnimationClip);
		hud.boostText = Text("BoostText", raceHud, -300, 330, "0");
		hud.pauseButton = MakeButton("PauseButton", raceHud, 450, 330, 100, 80);
		logic.pauseButton = hud.pauseButton.gameObject;
		InputDirectionalPad pad = Add<InputDirectionalPad>(Node("DirectionalPad", hudObject));
		// The pad buttons are not one-click, so they keep working across repeated presses.
		pad.left = MakeButton("LeftButton", pad.gameObject, -400, -300, 200, 150, false);
		pad.right = MakeButton("RightButton", pad.gameObject, 400, -300, 200, 150, false);
		pad.pipeControl = pipe;
		pad.curvedInput = Ramp(0.3f, 3);
		hud.directionalPad = pad;
		hud.cartTouchInput = Add<CartInput>(hudObject);
		PipeInput pipeInput = Add<PipeInput>(Node("PipeInput", hudObject));
		pipeInput.pipeControl = pipe;
		pipeInput.rotationFactor = 0.15f;
		hud.pipeInput = pipeInput;
		// The same PipeInput is given to both Hud and LevelContent.
		levelContent.pipeInput = pipeInput;

		IngameMenuControl menus = Add<IngameMenuControl>(Node("IngameMenuControl", content));
		menus.logic = logic;
		// Each in-race menu is built per race and shares the scene's one loader.
		menus.gameOverMenu = GameOverMenu(loader);
		menus.levelCompleteMenu = LevelCompleteMenu(loader);
		menus.pauseMenu = PauseMenu(loader);
		return Engine.Prefab(content);
	}

	static GameObject Cart()
	{
		// The cart starts at y -5, on the floor top.
		GameObject cart = Node("Cart", null, 0, -5, 0);
		CartLogic logic = Add<CartLogic>(cart);
		CartControl control = Add<CartControl>(cart);
		control.groundMask = 1 << GroundLayer;
		logic.cartControl = control;
		BoxCollider box = Box(cart, 1, 1, 1.5f);
		// A 1-high box centred half a unit up has its bottom at the pivot. CartControl puts the
		// pivot on the ray's hit point, so the box rests on the surface. After its 180-degree
		// turn, the box reaches toward the ceiling in the same way.
		box.center = new Vector3(0, 0.5f, 0);
		// Unity sends trigger messages only when a rigidbody takes part. Making it kinematic
		// leaves the movement to CartControl, which sets the position directly.
		Add<Rigidbody>(cart).isKinematic = true;
		GameObject model = Visual("CartModel", cart);
		Add<CartRotation>(cart).model = model.transform;
		// The order of this array must match the field list in CartClips, which assigns clips by
		// index.
		AnimationClip[] clips = { Clip("Idle", 1), Clip("JumpIn"), Clip("Pickup"), Clip("SpeedUp"), Clip("Jump"), Clip("JumpAnticipation"), Clip("GravityInversed") };
		CartAnimations cartAnimations = Add<CartAnimations>(cart);
		cartAnimations.cartAnimation = Anim(model, false, clips);
		cartAnimations.cartLogic = logic;
		CartClips(cartAnimations, clips);

		GameObject dwarf = Visual("Dwarf", model, 0, 1, 0);
		DwarfAnimations dwarfAnimations = Add<DwarfAnimations>(dwarf);
		// The dwarf's Animation gets the same clip objects as the cart model's.
		dwarfAnimations.dwarfAnimation = Anim(dwarf, false, clips);
		dwarfAnimations.cartLogic = logic;
		CartClips(dwarfAnimations, clips);
		DwarfBellyButton belly = Add<DwarfBellyButton>(dwarf);
		// The belly is a small button on ButtonLayer. The game camera draws that layer, so
		// Host.Locate can find it on the cart. Its box depth is raised from 1 to 3 on the next
		// line.
		belly.belly = MakeButton("Belly", dwarf, 0, 0.5f, 1.2f, 1.2f, false);
		belly.belly.GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 3);
		belly.bellyAnimationClip = Clip("BellyRub");
		belly.bellyAnimation = Anim(belly.belly.gameObject, false, belly.bellyAnimationClip);
		belly.bellyAudio = Source(belly.belly.gameObject);

		DwarfSounds sounds = Add<DwarfSounds>(cart);
		sounds.cartLogic = logic;
		sounds.soundGoldVO = Sound<AudioHandler>("GoldVO", cart);
		sounds.soundGravityChangeVO = Sound<AudioHandler>("GravityChangeVO", cart);
		sounds.soundMegaVO = Sound<AudioHandler>("MegaGoldVO", cart);
		sounds.soundSpeedBoostVO = Sound<AudioHandler>("SpeedBoostVO", cart);
		sounds.soundStartVO = Sound<AudioHandler>("StartVO", cart);
		return Engine.Prefab(cart);
	}

	/// <summary>CartAnimations and DwarfAnimations name their clips alike; a scene file sets them by
	/// field name too.</summary>
	static void CartClips(Component animations, AnimationClip[] clips)
	{
		// The names pair with clips by index, so clips[0] is idle and clips[6] is gravityInversed.
		// GetField finds only public fields, and a name that is missing gives null, which makes
		// SetValue throw.
		string[] fields = { "idle", "jumpIn", "pickup", "speedUp", "jump", "jumpAnticipation", "gravityInversed" };
		for (int i = 0; i < fields.Length; i++)
			animations.GetType().GetField(fields[i]).SetValue(animations, clips[i]);
	}

	/// <summary>The follow camera under a still root, so that the sideways transition it adds on
	/// top stays where its animation puts it.</summary>
	static GameObject CameraRig()
	{
		GameObject rig = Node("CameraRig");
		GameObject cameraObject = Node("GameCamera", rig);
		// The MainCamera tag is what Unity's Camera.main looks for.
		cameraObject.tag = "MainCamera";
		Camera camera = Add<Camera>(cameraObject);
		// The mask covers layer 0 (the default), ButtonLayer and GroundLayer, so this camera draws
		// the level, its visuals and the belly button, but not the swipe area.
		camera.cullingMask = (1 << 0) | (1 << ButtonLayer) | (1 << GroundLayer);
		FollowCamera follow = Add<FollowCamera>(cameraObject);
		follow.distanceFromObject = 8;
		follow.clampDistanceY = 2;
		follow.followFactorY = 5;
		follow.followFactorZ = 10;
		follow.sidewaysOffset = new Vector3(-12, 0, 6);
		GameObject sideways = Node("SidewaysTransition", rig);
		follow.sidewaysTransition = sideways.transform;
		follow.sidewaysTransitionStart = Clip("SidewaysStart", 1);
		follow.sidewaysTransitionEnd = Clip("SidewaysEnd", 1);
		// Start is the first clip, so it becomes the sideways animation's default clip.
		follow.sidewaysTransitionAnimation = Anim(sideways, false, follow.sidewaysTransitionStart, follow.sidewaysTransitionEnd);
		follow.fadeTexture = Add<GUITexture>(Node("Fade", rig));
		CameraFovEffect fov = Add<CameraFovEffect>(cameraObject);
		fov.boostInAnimation = Clip("BoostIn");
		fov.boostOutAnimation = Clip("BoostOut");
		fov.platformBoostInAnimation = Clip("PlatformBoostIn");
		fov.platformBoostOutAnimation = Clip("PlatformBoostOut");
		// The four FOV clips play on the camera object itself, with BoostIn as the default.
		fov.boostAnimationObject = Anim(cameraObject, false, fov.boostInAnimation, fov.boostOutAnimation, fov.platformBoostInAnimation, fov.platformBoostOutAnimation);
		return Engine.Prefab(rig);
	}

	// ---- in-race menus ----

	static GameObject GameOverMenu(GameObject loader)
	{
		// At UiZ - 1, the in-race menus sit one unit nearer the menu camera than the HUD under
		// LevelContent.
		GameObject o = Node("GameOverMenu", null, 0, 0, UiZ - 1);
		GameOverMenu menu = Add<GameOverMenu>(o);
		Exit(o);
		Text("Title", o, 0, 250, "Game over");
		menu.scoreText = Text("ScoreText", o, -100, 100);
		menu.boostText = Text("BoostText", o, 100, 100);
		menu.levelNameText = Text("LevelName", o, 0, 180);
		menu.restartButton = MakeButton("RestartButton", o, -150, -200);
		menu.menuButton = MakeButton("MenuButton", o, 150, -200);
		menu.levelLoaderPrefab = loader;
		return Engine.Prefab(o);
	}

	static GameObject PauseMenu(GameObject loader)
	{
		GameObject o = Node("PauseMenu", null, 0, 0, UiZ - 1);
		PauseMenu menu = Add<PauseMenu>(o);
		menu.playButton = MakeButton("PlayButton", o, 0, 100);
		menu.restartButton = MakeButton("RestartButton", o, 0, 0);
		menu.menuButton = MakeButton("MenuButton", o, 0, -100);
		menu.controlDirectionalPad = MakeButton("ControlPadButton", o, -200, -250);
		menu.controlTouch = MakeButton("ControlTouchButton", o, 200, -250);
		menu.levelNameText = Text("LevelName", o, 0, 250);
		// Each help screen is its own prefab with a gallery: one page for the general help and two
		// pages each for the pad and touch help.
		menu.helpScreenPrefab = HelpScreen("HelpScreen", "Help/Controls");
		menu.directionalPadHelpScreenPrefab = HelpScreen("DirectionalPadHelp", "Help/Pad1", "Help/Pad2");
		menu.touchHelpScreenPrefab = HelpScreen("TouchHelp", "Help/Touch1", "Help/Touch2");
		menu.levelLoaderPrefab = loader;
		return Engine.Prefab(o);
	}

	static GameObject HelpScreen(string name, params string[] images)
	{
		// At UiZ - 2, help screens sit nearer the menu camera than the pause menu that opens them.
		GameObject o = Node(name, null, 0, 0, UiZ - 2);
		Add<HelpScreen>(o).gallery = MakeGallery(o, "HelpSurface", images);
		return Engine.Prefab(o);
	}

	static GameObject LevelCompleteMenu(GameObject loader)
	{
		GameObject o = Node("LevelCompleteMenu", null, 0, 0, UiZ - 1);
		LevelCompleteMenu menu = Add<LevelCompleteMenu>(o);
		Anim(o, false, Clip("Quake"));
		Add<LevelCompleteMenuAnimations>(o);
		Add<AudioStop>(o);
		GameObject points = Node("GamePoints", o, 0, 300);
		Add<LevelCompleteGamePointsText>(points).textMesh = Add<TextMesh>(points);
		menu.goldText = Score("GoldScore", o, -200);
		menu.speedBoostText = Score("BoostScore", o, 200);
		menu.levelNameText = Text("LevelName", o, 0, 240);
		menu.restartButton = MakeButton("RestartButton", o, -250, -300);
		menu.menuButton = MakeButton("MenuButton", o, 0, -300);
		menu.nextLevelButton = MakeButton("NextLevelButton", o, 250, -300);
		menu.levelLoaderPrefab = loader;
		// The four delays set the pacing of the score count-up, in seconds.
		menu.timeBeforeScorePercentage = 0.5f;
		menu.timeBeforeGoldComplete = 0.3f;
		menu.timeBeforeSpeedBoostPercentage = 0.3f;
		menu.timeBeforeSpeedBoostComplete = 0.3f;

		GameObject goldFiller = Node("GoldFiller", o, -200, 0);
		// The gold filler gets 20 item slots and the boost filler 10, each in its own column at x
		// -200 and 200.
		Add<CartFillerGold>(goldFiller).cartFiller = Filler(goldFiller, 20);
		GameObject boostFiller = Node("BoostFiller", o, 200, 0);
		Add<CartFillerSpeedBoost>(boostFiller).cartFiller = Filler(boostFiller, 10);
		CartFiller cartFiller = Add<CartFiller>(Node("CartFiller", o, 0, -100));
		// The drop point is 100 units above the filler, and nuggets without gravity are spawned
		// from the prefab below.
		cartFiller.position = Node("DropPoint", cartFiller.gameObject, 0, 100);
		GameObject nugget = Visual("Nugget", null);
		Add<Rigidbody>(nugget).useGravity = false;
		cartFiller.gold = Engine.Prefab(nugget);

		LevelCompleteEffects effects = Add<LevelCompleteEffects>(Node("Effects", o));
		effects.buttonPosition = Node("MedalPosition", effects.gameObject, 0, 100);
		effects.scoreGoldCompleteButton = Medal("ScoreGoldMedal");
		effects.scoreSilverCompleteButton = Medal("ScoreSilverMedal");
		effects.speedBoostGoldCompleteButton = Medal("BoostGoldMedal");
		effects.speedBoostSilverCompleteButton = Medal("BoostSilverMedal");
		effects.scoreCompleteButtonHitEffect = Engine.Prefab(Visual("ScoreMedalDust", null));
		effects.speedBoostCompleteButtonHitEffect = Engine.Prefab(Visual("BoostMedalDust", null));
		// One hand prefab serves both the gold and the boost hand.
		GameObject hand = Engine.Prefab(Visual("Hand", null));
		effects.goldHand = Node("GoldHand", o, -200, -150);
		Add<LevelCompleteHand>(effects.goldHand).handToSpawn = hand;
		effects.speedBoostHand = Node("BoostHand", o, 200, -150);
		Add<LevelCompleteHand>(effects.speedBoostHand).handToSpawn = hand;
		return Engine.Prefab(o);
	}

	static ScoreText Score(string name, GameObject parent, float x)
	{
		// Scores sit at y 150, above the fillers at y 0.
		GameObject o = Node(name, parent, x, 150);
		ScoreText score = Add<ScoreText>(o);
		score.textMesh = Add<TextMesh>(o);
		return score;
	}

	static CartFillerStatic Filler(GameObject o, int items)
	{
		CartFillerStatic filler = Add<CartFillerStatic>(o);
		filler.itemRoot = Node("Items", o);
		// Every filler makes its own grey and lit prefabs, shared by all its items.
		GameObject grey = Engine.Prefab(Visual("ItemGrey", null));
		GameObject lit = Engine.Prefab(Visual("ItemLit", null));
		for (int i = 0; i < items; i++)
		{
			// Items are 10 apart: 20 gold items run from x 0 to 190, and 10 boost items from 0 to
			// 90.
			GoldHiglighter item = Add<GoldHiglighter>(Node("Item" + i, filler.itemRoot, i * 10, 0));
			item.greyedOutToSpawn = grey;
			item.hilightedToSpawn = lit;
		}
		filler.zeroCountRoot = Node("ZeroCount", o, 0, -50).transform;
		// The zero-count prefab is a text reading "0" for the filler to show under zeroCountRoot.
		filler.zeroCountPrefab = Engine.Prefab(Text("None", null, 0, 0, "0").gameObject);
		return filler;
	}

	/// <summary>A medal that drops in; its animation's event tells when it hits the surface.</summary>
	static GameObject Medal(string name)
	{
		GameObject o = Visual(name, null);
		// The drop plays by itself, and its event at 0.3 s of the 0.4 s clip calls OnHitTheSurface
		// on this object, which holds the LevelCompleteButtonEffect.
		Anim(o, true, Clip("Drop", 0.4f, "OnHitTheSurface", 0.3f));
		Add<LevelCompleteButtonEffect>(o);
		return Engine.Prefab(o);
	}
}
