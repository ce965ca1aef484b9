/*
 * Registers three level builders with the host under indexes 0, 1 and 2 and builds each level by
 * creating GameObjects and filling in their components' public fields directly, rather than
 * loading a scene. Obj is the base of every object made here: it names, tags and optionally
 * parents. Box, Section, Model, Buttons and Camera layer positions, colliders, renderers and
 * default components on top of it. BuildGame builds an inactive Templates object holding the death
 * effect and the two track sections, and hands them to the craft as templates to copy.
 */
using UnityEngine;
using UnityEngine.UI;

// The work of the level files: each level built in code from the project's own components.
public static class Levels
{
	public static void Register()
	{
		// The index is what Application.LoadLevel(int) takes and the name is what
		// LoadLevel(string) matches and loadedLevelName reports; registering an index again
		// replaces its builder.
		Engine.Register(0, "INTRO", BuildIntro);
		Engine.Register(1, "MENU", BuildMenu);
		Engine.Register(2, "GAME", BuildGame);
	}

	public static void BuildIntro()
	{
		Camera();
		Obj("Intro").AddComponent<Intro>();
	}

	public static void BuildMenu()
	{
		Camera();
		// The DataKeeper tag is how Program.Press and DataKeeper lookups reach this object with
		// FindWithTag; the tests expect it to outlive a level load.
		GameObject keeper = Obj("DataKeeper", null, "DataKeeper");
		keeper.AddComponent<DataKeeper>().music = true;
		keeper.AddComponent<DontDestroy>();
		GameObject music = Obj("Music");
		// The AudioSource is added to the same Music object and handed to AudioManager as its
		// player.
		music.AddComponent<AudioManager>().audioPlayer = music.AddComponent<AudioSource>();

		MenuGUI menu = Obj("Menu").AddComponent<MenuGUI>();
		menu.musicButton = Obj("MusicButton", menu.gameObject).AddComponent<Button>();
		menu.leaderBoardButton = Obj("LeaderboardButton", menu.gameObject).AddComponent<Button>();
		menu.musicText = Obj("MusicText", menu.gameObject).AddComponent<Text>();
		// This label is the only on-screen hint of the console keys that Program.Press handles.
		menu.musicText.text = "p Play  l Sign in/out  q Quit";
		menu.doneSound = new AudioClip { name = "done" };

		GameObject screen = Obj("Screen");
		// A fresh Material is needed because the stub Renderer's material field starts null, and
		// OffsetTex and the tests read and write renderer.material.
		screen.AddComponent<Renderer>().material = new Material();
		OffsetTex monitor = screen.AddComponent<OffsetTex>();
		monitor.speed = 0.1f;
		monitor.doneTex = new Texture { name = "done" };
		monitor.screenText = Obj("ScreenText", screen);
		monitor.screenText.AddComponent<Renderer>().material = new Material();

		// The Enabler tag lets the tests find this object after a reload; its GameManager child
		// starts inactive, and the tests expect ActivateObjects to switch it on.
		Enabler enabler = Obj("Enabler", null, "Enabler").AddComponent<Enabler>();
		enabler.gameManager = Obj("GameManager", enabler.gameObject);
		enabler.gameManager.AddComponent<Leaderboard>();
		enabler.gameManager.SetActive(false);

		GameObject credits = Obj("Credits");
		credits.AddComponent<CreditsGUI>().credits = new[] { "Code: the team", "Art: the team", "Thanks for playing" };
		credits.AddComponent<GUIText>().text = "Code: the team";
		// Alpha 0 makes the first credit line start invisible, so CreditsGUI can fade it in.
		credits.guiText.color = new Color(1, 1, 1, 0);
		// The GUIText is added before FPSCounter; the tests show that an FPSCounter without one
		// disables itself.
		Obj("FPS").AddComponent<GUIText>().gameObject.AddComponent<FPSCounter>();
		Obj("WebOnly").AddComponent<MobileDisabler>();
	}

	public static void BuildGame()
	{
		GameObject camera = Camera();
		GameObject templates = Obj("Templates");
		// Being inactive, every child of Templates is not activeInHierarchy, so the host runs no
		// Start or Update on them and FindObjectsOfType skips them. Copies made by Instantiate are
		// root objects, so they run.
		templates.SetActive(false);

		// The Player tag is what DataKeeper.SendInfo uses to send CheckLogin to this craft.
		GameObject craft = Obj("Craft", null, "Player");
		craft.AddComponent<Rigidbody>();
		craft.AddComponent<Collider>();
		// The tests expect the camera to stay 50 units behind the craft on z.
		camera.AddComponent<CameraRestriction>().player = craft;
		Player player = craft.AddComponent<Player>();
		player.speed = 40;
		player.speedIncrease = 2;
		player.maxSpeed = 100;
		// Model and Booster are children of the craft, so they move with it; the tests expect both
		// to be hidden on death.
		player.player = Model("Model", craft);
		player.playerBooster = Obj("Booster", craft);
		GameObject hud = Obj("HUD");
		player.distanceGUI = Obj("Distance", hud).AddComponent<Text>();
		player.pointGUI = Obj("Points", hud).AddComponent<Text>();
		// Both button sets start inactive through Buttons; the tests expect only the one matching
		// the login state to show after death.
		player.webButtonsLoggedIn = Buttons("LoggedInButtons", hud, "r Retry  m Menu  (score sent)");
		player.webButtonsLoggedOut = Buttons("LoggedOutButtons", hud, "r Retry  m Menu  (sign in to send scores)");
		// This GameManager is a root object of GAME, separate from the Enabler's child built in
		// MENU.
		player.gameManager = Obj("GameManager");
		player.gameManager.AddComponent<Leaderboard>();
		player.advertiser = Obj("Advertiser");
		player.advertiser.AddComponent<Advertiser>();
		player.moneySound = new AudioClip { name = "money" };
		player.deathSound = new AudioClip { name = "death" };
		// Parented under Templates, the effect itself stays inactive. A timer of 1 second is 50
		// host frames at 0.02 s each, which is what the tests check on the copy.
		player.deathFX = Obj("DeathFX", templates);
		player.deathFX.AddComponent<DeathFX>();
		player.deathFX.AddComponent<DestroyTimer>().timer = 1;
		// Index 0 is the laser section and 1 the trap section; the tests' Section(int) picks by
		// this order.
		player.pipe = new[] { LaserSection(templates), TrapSection(templates) };

		// The second craft sits 3 units to the side and is left Untagged, so FindWithTag("Player")
		// still finds the first craft.
		GameObject second = Obj("Craft2");
		second.transform.position = new Vector3(3, 0, 0);
		second.AddComponent<Rigidbody>();
		second.AddComponent<Collider>();
		Player2 player2 = second.AddComponent<Player2>();
		player2.speed = 40;
		player2.speedIncrease = 2;
		player2.player = Model("Model2", second);
		player2.playerBooster = Obj("Booster2", second);
		// The second craft shares the first one's death template and clip rather than getting its
		// own.
		player2.deathFX = player.deathFX;
		player2.deathSound = player.deathSound;

		// PoolingSystem.Instance finds this object through FindObjectsOfType on first use.
		Obj("Pool").AddComponent<PoolingSystem>();
	}

	// Sections are 400 long; coins come first, then a Death object.
	static GameObject LaserSection(GameObject templates)
	{
		GameObject section = Section("LaserSection", templates);
		GameObject laser = Box("Laser", section, 150, 4, "Death");
		Lasers lasers = laser.AddComponent<Lasers>();
		lasers.laser = Obj("Beam", laser);
		// The laser is on between 0.5 and 1.5 seconds of a 2-second cycle; the tests check that
		// the collider follows this window.
		lasers.lasersSwitch = new laserSwitchVariables { timerEnabled = true, laserStart = 0.5f, laserStop = 1.5f, laserTotalTime = 2 };
		LaserGroup group = Obj("LaserGroup", section).AddComponent<LaserGroup>();
		group.lasers = new[] { Box("GroupLaser1", group.gameObject, 250, 4, "Death"), Box("GroupLaser2", group.gameObject, 300, 4, "Death") };
		// Only the first group laser starts visible and solid, so the group begins with one laser
		// on.
		group.lasers[1].collider.enabled = group.lasers[1].renderer.enabled = false;
		group.laserTimer = group.laserResetTimer = 1.5f;
		GameObject light = Obj("Light", section);
		light.AddComponent<LightSource>();
		light.AddComponent<Embers>();
		RotateAround rotator = Obj("Rotator", section).AddComponent<RotateAround>();
		// Rotation is 90 degrees a second about z after a 0.5 s delay, which is 1.8 degrees per
		// 0.02 s frame.
		rotator.rotateZ = true;
		rotator.speedZ = 90;
		rotator.delay = 0.5f;
		return section;
	}

	static GameObject TrapSection(GameObject templates)
	{
		GameObject section = Section("TrapSection", templates);
		// Inside a section at z 250, the trap at local z 350 ends up at world z 600.
		TrapFade trap = Box("Trap", section, 350, 8, "Death").AddComponent<TrapFade>();
		trap.red = new Material { name = "red" };
		trap.fadeTexture = new Material { name = "fade" };
		return section;
	}

	/// <summary>
	/// Every section gets AutoDestroy and two Money-tagged coins at local z 30 and 60, ahead of its
	/// own hazards.
	/// </summary>
	static GameObject Section(string name, GameObject templates)
	{
		GameObject section = Obj(name, templates);
		section.AddComponent<AutoDestroy>();
		Box("Coin", section, 30, 1, "Money");
		Box("Coin", section, 60, 1, "Money");
		return section;
	}

	static GameObject Box(string name, GameObject parent, float z, float size, string tag)
	{
		GameObject box = Obj(name, parent, tag);
		box.transform.localPosition = new Vector3(0, 0, z);
		// The stub physics sizes a collider box by localScale, so size 4 gives a 4 × 4 box that is
		// 2 deep on z.
		box.transform.localScale = new Vector3(size, size, 2);
		box.AddComponent<Collider>();
		box.AddComponent<Renderer>().material = new Material();
		return box;
	}

	static GameObject Camera()
	{
		GameObject camera = Obj("Camera", null, "MainCamera");
		camera.AddComponent<FadeScreen>();
		// The overlay starts clear; FadeScreen changes only its alpha.
		camera.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		return camera;
	}

	static GameObject Model(string name, GameObject craft)
	{
		GameObject model = Obj(name, craft);
		model.AddComponent<Renderer>().material = new Material();
		return model;
	}

	static GameObject Buttons(string name, GameObject hud, string label)
	{
		GameObject buttons = Obj(name, hud);
		buttons.AddComponent<Text>().text = label;
		buttons.SetActive(false);
		return buttons;
	}

	/// <summary>
	/// The default tag is Untagged, and a parent is attached through transform.parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var obj = new GameObject(name) { tag = tag };
		if (parent != null) obj.transform.parent = parent.transform;
		return obj;
	}
}
