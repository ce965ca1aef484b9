/*
 * Tests each gameplay rule by building the example levels and stepping the host frame by frame,
 * with no real time involved; each frame is 0.02 s, so 50 frames are one second. Engine and Input
 * are static, so every test starts with Load, which resets them, registers the levels again and
 * redirects the console into a fresh StringWriter. Count reads that writer to see how often a
 * sound or message was printed. Helpers such as Press, Place and Die feed keys and colliders into
 * the next frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test for each job of ../shared/jobs.md, through the levels that example/ builds.
public class JobTests
{
	/// <summary>
	/// Replaced on each Load, so Count sees only what was printed since the current test loaded its
	/// first level.
	/// </summary>
	static StringWriter log;

	static void Run(int frames = 1)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	// Builds the level; its objects start with the next frame.
	static void Load(int level)
	{
		// Without Reset, objects, routines and pending loads left by an earlier test would still
		// be in the static lists.
		Engine.Reset();
		Levels.Register();
		Console.SetOut(log = new StringWriter());
		Application.LoadLevel(level);
		// This run performs the pending load at the end of the step, so the level exists but none
		// of its Start methods has run yet.
		Run();
	}

	// MENU, then GAME, as the game loads them.
	static Player Game(bool loggedIn = false)
	{
		Load(1);
		// The extra run lets MENU's objects start before the kept DataKeeper is changed.
		Run();
		Find<DataKeeper>().loggedIn = loggedIn;
		Application.LoadLevel(2);
		// The load destroys MENU's root objects except kept ones, so the DataKeeper survives into
		// GAME with the login value set above.
		Run();
		return Find<Player>();
	}

	// GAME whose sections are all copies of one template: 0 lasers, 1 trap.
	static Player Section(int template)
	{
		Player player = Game();
		// Replaced before the craft's first frame, so every section spawned comes from the one
		// chosen template.
		player.pipe = new[] { player.pipe[template] };
		Run();
		return player;
	}

	static T Find<T>() where T : Component
	{
		// Unlike Program.Find, this throws an IndexOutOfRangeException when no active component of
		// that type exists.
		return (T)Object.FindObjectsOfType(typeof(T))[0];
	}

	static int Count(string line)
	{
		// Counts matching lines, not matches, so one line printed twice counts as two lines.
		return log.ToString().Split('\n').Count(l => l.Contains(line));
	}

	static float Alpha()
	{
		return GameObject.FindWithTag("MainCamera").guiTexture.color.a;
	}

	static void Press(KeyCode key)
	{
		// The key is held for exactly one frame, so GetKeyDown is true in that frame and false
		// after it.
		Input.keys.Add(key);
		Run();
		Input.keys.Clear();
	}

	static GameObject Place(string tag, float x, float z)
	{
		// The tag doubles as the name; the object has no Rigidbody, so only the craft's own body
		// can report the overlap.
		var thing = new GameObject(tag) { tag = tag };
		thing.AddComponent<Collider>();
		thing.transform.position = new Vector3(x, 0, z);
		return thing;
	}

	static void Die(Player player)
	{
		// The Death box sits at the craft's z, so the next step's overlap check triggers it.
		Place("Death", 0, player.transform.position.z);
		Run();
	}

	[Fact]
	public void Intro_fades_in_then_out_and_loads_the_menu()
	{
		Load(0);
		// 25 frames are 0.5 s of host time, so the overlay should be about half faded.
		Run(25);
		Assert.InRange(Alpha(), 0.4f, 0.6f);
		Run(140);
		Assert.Equal(0, Alpha());
		Run(70);
		Assert.Equal(1, Alpha());
		Assert.Equal(0, Application.loadedLevel);
		Run(50);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Intro_is_skipped_by_a_key()
	{
		Load(0);
		Run(10);
		Press(KeyCode.Space);
		Run(95);
		Assert.Equal(0, Application.loadedLevel);
		Run(10);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Leaderboard_button_follows_the_login()
	{
		Load(1);
		Run();
		MenuGUI menu = Find<MenuGUI>();
		menu.LogIn();
		Run();
		Assert.True(menu.leaderBoardButton.interactable);
		menu.LogOut();
		Run();
		Assert.False(menu.leaderBoardButton.interactable);
	}

	[Fact]
	public void Launch_repairs_the_screen_fades_out_and_loads_the_game_once()
	{
		Load(1);
		Run();
		MenuGUI menu = Find<MenuGUI>();
		OffsetTex screen = GameObject.Find("Screen").GetComponent<OffsetTex>();
		menu.StartCoroutine(menu.LaunchGame());
		// The second launch checks that a repeated call does nothing; the count of the done clip
		// staying 1 shows this.
		menu.StartCoroutine(menu.LaunchGame());
		Assert.Same(screen.doneTex, screen.screenText.renderer.material.mainTexture);
		Color color = screen.renderer.material.color;
		// Comparing tuples checks all four channels in one assertion.
		Assert.Equal((0f, 1f, 0.65f, 0.5f), (color.r, color.g, color.b, color.a));
		Assert.Equal(1, Count("plays clip done"));
		Run(49);
		Assert.Equal(0, Alpha());
		Run(3);
		Assert.True(Alpha() > 0);
		Run(80);
		Assert.Equal(1, Application.loadedLevel);
		Run(10);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Count("plays clip done"));
	}

	[Fact]
	public void Music_follows_the_kept_setting()
	{
		Load(1);
		Run();
		Assert.True(Find<AudioManager>().audioPlayer.enabled);
		Find<DataKeeper>().music = false;
		Application.LoadLevel(1);
		// The first run performs the reload and the second runs Start on the new objects.
		Run(2);
		Assert.False(Find<AudioManager>().audioPlayer.enabled);
	}

	[Fact]
	public void Menu_monitor_scrolls_its_texture()
	{
		Load(1);
		Run();
		GameObject screen = GameObject.Find("Screen");
		screen.renderer.material.mainTextureOffset = new Vector2(0.3f, 1);
		Run();
		Vector2 offset = screen.renderer.material.mainTextureOffset;
		Assert.Equal(0.3f, offset.x);
		// y grows by speed × deltaTime, for example 1 + 0.1 × 0.02 = 1.002, while x stays
		// unchanged.
		Assert.Equal(1 + screen.GetComponent<OffsetTex>().speed * 0.02f, offset.y, 5);
	}

	[Fact]
	public void Credits_fade_each_line_in_and_out_and_wrap()
	{
		Load(1);
		CreditsGUI credits = Find<CreditsGUI>();
		Run(39);
		Assert.True(credits.guiText.color.a >= 1);
		Run(190);
		Assert.True(credits.guiText.color.a >= 1);
		Run(20);
		Assert.InRange(credits.guiText.color.a, 0.01f, 0.99f);
		Run(50);
		Assert.True(credits.guiText.color.a <= 0);
		Assert.Equal(credits.credits[0], credits.guiText.text);
		Run(20);
		Assert.Equal(credits.credits[1], credits.guiText.text);
		Assert.True(credits.guiText.color.a > 0);
		Run(625);
		Assert.Equal(credits.credits[0], credits.guiText.text);
	}

	[Fact]
	public void Fps_counter_shows_the_frame_rate_or_disables_itself()
	{
		Load(1);
		Run(30);
		// The host's fixed 0.02 s frame gives exactly 50 frames a second.
		Assert.Equal("50.00", Find<FPSCounter>().guiText.text);
		FPSCounter bare = new GameObject("NoText").AddComponent<FPSCounter>();
		Run();
		Assert.False(bare.enabled);
		Assert.Equal(1, Count("FramesPerSecond needs a GUIText component!"));
	}

	[Fact]
	public void Kept_objects_survive_and_a_second_copy_destroys_itself()
	{
		Game();
		GameObject keeper = GameObject.FindWithTag("DataKeeper"), enabler = GameObject.FindWithTag("Enabler");
		Assert.True(keeper && enabler);
		Application.LoadLevel(1);
		Run(2);
		// Reloading MENU builds a second DataKeeper and Enabler; Single passes only if each second
		// copy removed itself.
		Assert.Same(keeper, Object.FindObjectsOfType(typeof(DontDestroy)).Cast<Component>().Single().gameObject);
		Assert.Same(enabler, Object.FindObjectsOfType(typeof(Enabler)).Cast<Component>().Single().gameObject);
		enabler.GetComponent<Enabler>().ActivateObjects();
		Assert.True(enabler.GetComponent<Enabler>().gameManager.activeSelf);
	}

	[Fact]
	public void Run_speeds_up_and_shows_distance_and_points()
	{
		Player player = Game(true);
		Run();
		Assert.Equal(State.Playing, Player.state);
		Assert.True(player.loggedIn);
		float speed = player.speed;
		Run(10);
		// With speedIncrease 2, ten frames add 10 × 0.02 × 2 = 0.4.
		Assert.Equal(speed + 10 * 0.02f * player.speedIncrease, player.speed, 3);
		float distance = player.distanceTravelled.z;
		Run();
		// The distance is shown divided by 10, for example 123.456 gives "12.35m" and "12pts".
		Assert.Equal((distance / 10).ToString("F2") + "m", player.distanceGUI.text);
		Assert.Equal((distance / 10).ToString("F0") + "pts", player.pointGUI.text);
		// One step just under maxSpeed must clamp to exactly 100, not overshoot.
		player.speed = player.maxSpeed - 0.01f;
		Run();
		Assert.Equal(player.maxSpeed, player.speed);
	}

	[Fact]
	public void Steering_turns_by_keys_and_touches()
	{
		Player player = Game();
		Run();
		Press(KeyCode.LeftArrow);
		Assert.Equal(-4.8f, player.transform.eulerAngles.z, 3);
		Assert.Equal(0, player.rotation);
		// A touch at x 600 of an 800-pixel width is on the right half, and the test expects a
		// right turn.
		Input.touches.Add(new Touch { position = new Vector2(Screen.width * 0.75f, 0) });
		Run(2);
		Input.touches.Clear();
		Assert.Equal(4.8f, player.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void Sections_spawn_ahead_and_return_to_the_pool()
	{
		Player player = Section(0);
		GameObject first = Object.FindObjectsOfType(typeof(AutoDestroy)).Cast<Component>().Single().gameObject;
		Assert.Equal(250, first.transform.position.z);
		player.transform.position = new Vector3(0, 0, 250);
		Run(2);
		// The next section is placed 400 further on, at 650.
		Assert.Equal(new[] { 250f, 650f }, Object.FindObjectsOfType(typeof(AutoDestroy)).Select(c => ((Component)c).transform.position.z));
		player.transform.position = new Vector3(0, 0, 820);
		Run(2);
		Assert.False(first.activeSelf);
		player.transform.position = new Vector3(0, 0, 1220);
		Run(2);
		Assert.True(first.activeSelf);
		// 1450 is 250 + 3 × 400, so the deactivated first copy came back from the pool as a later
		// section.
		Assert.Equal(1450, first.transform.position.z);
	}

	[Fact]
	public void Coins_are_taken_by_the_trigger_and_by_the_ray()
	{
		Player player = Game();
		Run();
		// The touched coin overlaps the craft now; the one at z 20 must be taken before the craft
		// reaches it, so by the ray.
		GameObject touched = Place("Money", 0, player.transform.position.z), ahead = Place("Money", 0, 20);
		Run();
		Assert.False(touched.activeSelf);
		for (int i = 0; i < 50 && ahead.activeSelf; i++) Run();
		Assert.False(ahead.activeSelf);
		Assert.True(player.transform.position.z < 19);
		Assert.Equal(2, Count("plays clip money"));
		float distance = player.distanceTravelled.z;
		Run();
		// The two coins add 100 to the points shown.
		Assert.Equal((distance / 10 + 100).ToString("F0") + "pts", player.pointGUI.text);
	}

	[Fact]
	public void Death_stops_the_craft_and_sends_the_score_when_logged_in()
	{
		Player player = Game(true);
		Run(10);
		float score = player.distanceTravelled.z / 10;
		Die(player);
		// Dying a second time checks that the death sound, the ad count and the score send each
		// happen only once.
		Die(player);
		Assert.Equal(State.Dead, Player.state);
		Assert.Equal(1, Count("plays clip death"));
		Assert.False(player.player.activeSelf || player.playerBooster.activeSelf);
		Assert.Equal(1, player.advertiser.GetComponent<Advertiser>().count);
		Leaderboard board = player.gameManager.GetComponent<Leaderboard>();
		Assert.Equal(("SendScores", score), (board.lastCall, board.lastScore));
		float speed = player.rigidbody.velocity.z;
		Run();
		// The test expects the velocity to drop by 3 per frame after death, until it reaches 0.
		Assert.Equal(speed - 3, player.rigidbody.velocity.z, 3);
		Assert.Equal(player.transform.position.z, Find<DeathFX>().transform.position.z);
		Run(20);
		Assert.Equal(0, player.rigidbody.velocity.z);
		Assert.True(player.webButtonsLoggedIn.activeSelf);
	}

	[Fact]
	public void Death_when_logged_out_checks_the_score()
	{
		Player player = Game(false);
		Run();
		Die(player);
		Run();
		Assert.Equal("CheckDead", player.gameManager.GetComponent<Leaderboard>().lastCall);
		Assert.True(player.webButtonsLoggedOut.activeSelf);
		Assert.False(player.webButtonsLoggedIn.activeSelf);
	}

	[Fact]
	public void Retry_reloads_the_game_and_menu_goes_back_with_the_enabler()
	{
		Player player = Game();
		Run();
		Die(player);
		// Space on the death screen reloads GAME, so a different Player instance exists
		// afterwards.
		Press(KeyCode.Space);
		Player again = Find<Player>();
		Assert.NotSame(player, again);
		Run();
		again.Retry();
		Run();
		Assert.NotSame(again, Find<Player>());
		Find<Player>().Menu();
		Run();
		Assert.Equal(1, Application.loadedLevel);
		// Going back to the menu should leave the kept Enabler's GameManager switched on.
		Assert.True(GameObject.FindWithTag("Enabler").GetComponent<Enabler>().gameManager.activeSelf);
	}

	[Fact]
	public void Second_craft_counts_turns_and_dies()
	{
		Player player = Game();
		Run();
		Player2 second = Find<Player2>();
		Assert.Equal(2, player.numberOfPlayers);
		Press(KeyCode.LeftArrow);
		Assert.Equal(-250, second.rotation);
		Assert.Equal(-5, second.transform.eulerAngles.z, 3);
		second.speed = 149.99f;
		Run();
		// The second craft clamps its speed at 150.
		Assert.Equal(150, second.speed);
		Place("Death", 3, second.transform.position.z + 5);
		Run();
		Assert.Equal(State2.Dead, Player2.state);
		Run(60);
		Assert.Equal(0, second.rigidbody.velocity.z);
		Place("Death", 3, second.transform.position.z);
		// A second Death box must not replay the death clip for a craft that is already dead.
		Run();
		Assert.Equal(1, Count("plays clip death"));
	}

	[Fact]
	public void Lasers_pulse_and_are_on_inside_their_window()
	{
		Section(0);
		Lasers lasers = Find<Lasers>();
		laserSwitchVariables timer = lasers.lasersSwitch;
		float highest = 0;
		for (int i = 0; i < 150; i++)
		{
			Run();
			Assert.InRange(lasers.laser.transform.localScale.y, 0, 0.25f);
			highest = Math.Max(highest, lasers.laser.transform.localScale.y);
			Assert.InRange(timer.laserTimer, 0, timer.laserTotalTime);
			// The collider must be on exactly while the timer is inside the 0.5 to 1.5 window.
			Assert.Equal(timer.laserTimer >= timer.laserStart && timer.laserTimer <= timer.laserStop, lasers.collider.enabled);
		}
		Assert.True(highest > 0.15f);
	}

	[Fact]
	public void Lasers_in_reverse_are_off_inside_the_window_and_bounce_their_timer()
	{
		Section(0);
		Lasers lasers = Find<Lasers>();
		laserSwitchVariables timer = lasers.lasersSwitch;
		timer.reverseTimeMachine = true;
		float low = 9, high = 0;
		for (int i = 0; i < 300; i++)
		{
			Run();
			Assert.Equal(!(timer.laserTimer >= timer.laserStart && timer.laserTimer <= timer.laserStop), lasers.collider.enabled);
			if (i > 100)
			{
				low = Math.Min(low, timer.laserTimer);
				high = Math.Max(high, timer.laserTimer);
			}
		}
		// In reverse the timer bounces between about 0.6 and the 2-second total instead of
		// wrapping.
		Assert.InRange(low, 0.55f, 0.65f);
		Assert.InRange(high, 1.95f, 2.05f);
	}

	[Fact]
	public void Laser_group_swaps_its_lasers_by_the_safety_rule()
	{
		Section(0);
		LaserGroup group = Find<LaserGroup>();
		GameObject a = group.lasers[0], b = group.lasers[1];
		// 70 frames are 1.4 s, just before the 1.5 s group timer; 80 frames are past it.
		Run(70);
		Assert.True(a.collider.enabled && !b.collider.enabled);
		Run(10);
		Assert.True(!a.collider.enabled && !a.renderer.enabled && b.collider.enabled && b.renderer.enabled);
		// With both lasers forced off, the group should switch them both back on within 75 frames.
		a.collider.enabled = b.collider.enabled = false;
		Run(75);
		Assert.True(a.collider.enabled && b.collider.enabled);
	}

	[Fact]
	public void Trap_turns_red_once_the_craft_is_within_10()
	{
		Player player = Section(1);
		Run();
		TrapFade trap = Find<TrapFade>();
		Assert.Same(trap.fadeTexture, trap.renderer.material);
		player.transform.position = new Vector3(0, 0, 591);
		// The trap sits at world z 600, so z 591 is 9 away, inside the 10-unit range.
		Run();
		Assert.Same(trap.red, trap.renderer.material);
	}

	[Fact]
	public void Track_effects_rotate_swing_and_follow()
	{
		Player player = Section(0);
		RotateAround rotator = Find<RotateAround>();
		LightSource light = Find<LightSource>();
		Run(24);
		// 24 frames are under the 0.5 s delay, so the rotator has not turned yet.
		Assert.Equal(0, rotator.transform.localEulerAngles.z);
		Run(10);
		float angle = rotator.transform.localEulerAngles.z, scale = light.transform.localScale.x;
		Run();
		// 90 degrees a second × 0.02 s gives 1.8 degrees per frame.
		Assert.Equal(angle + 1.8f, rotator.transform.localEulerAngles.z, 3);
		Assert.NotEqual(scale, light.transform.localScale.x);
		Assert.InRange(light.transform.localScale.x, 5.1f, 5.56f);
		Assert.Equal(4, light.gameObject.GetComponent<Embers>().PingPong(4, 2, 5), 3);
		Assert.Equal(player.transform.position.z - 50, GameObject.FindWithTag("MainCamera").transform.position.z);
	}

	[Fact]
	public void Death_effect_is_destroyed_after_its_timer()
	{
		Player player = Game();
		Run();
		Die(player);
		GameObject fx = Find<DeathFX>().gameObject;
		// The 1-second timer is 50 frames, so the effect is still alive after 49 frames and gone
		// after 51.
		Run(49);
		Assert.True(fx);
		Run(2);
		Assert.False(fx);
	}

	[Fact]
	public void Mobile_disabler_disables_itself_outside_the_web_player()
	{
		Load(1);
		Run();
		// The host's isWebPlayer is always false, so the component switches itself off on its
		// first frame.
		Assert.False(GameObject.Find("WebOnly").GetComponent<MobileDisabler>().enabled);
	}
}
