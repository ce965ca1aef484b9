/*
 * Runs the registered levels in a console. A background thread reads keys into a queue. Each loop
 * iteration drains that queue into Input.keys, handles the menu and death-screen keys, steps the
 * engine once, and prints a status line every 50 frames. It then sleeps so that frame n ends near
 * n × 20 ms. Q or Escape leaves the loop and ends Main.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

// The engine's part: registers the levels, loads INTRO and runs frames in real time, 50 a second.
public static class Program
{
	public static void Main()
	{
		var pressed = new ConcurrentQueue<ConsoleKey>();
		// A background thread lets blocking key reads go on without holding frames back, and lets
		// the process exit while a read is waiting.
		new Thread(() => { while (true) pressed.Enqueue(ReadKey()); }) { IsBackground = true }.Start();
		Levels.Register();
		Application.LoadLevel(0);
		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 1; ; frame++)
		{
			// Keys are cleared every frame, so a pressed key counts as held for one frame only.
			Input.keys.Clear();
			while (pressed.TryDequeue(out ConsoleKey key))
			{
				if (key == ConsoleKey.Q || key == ConsoleKey.Escape) return;
				// Space is mapped by hand because ConsoleKey's Spacebar name does not parse as a
				// KeyCode; names such as LeftArrow parse, and any other key becomes None.
				Input.keys.Add(key == ConsoleKey.Spacebar ? KeyCode.Space : Enum.TryParse(key.ToString(), out KeyCode code) ? code : KeyCode.None);
				Press(key);
			}
			Engine.Step();
			if (frame % 50 == 0) Status();
			// For example, frame 100 aims at 2000 ms: at 1990 ms elapsed it sleeps 10 ms, and when
			// behind it skips the sleep so later frames catch up.
			int wait = frame * 20 - (int)clock.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep(wait);
		}
	}

	// The menu's and the death screen's buttons.
	static void Press(ConsoleKey key)
	{
		MenuGUI menu = Find<MenuGUI>();
		Player player = Find<Player>();
		if (key == ConsoleKey.P && menu) menu.StartCoroutine(menu.LaunchGame());
		if (key == ConsoleKey.L && menu)
		{
			var keeper = GameObject.FindWithTag("DataKeeper").GetComponent<DataKeeper>();
			keeper.loggedIn = !keeper.loggedIn;
			if (keeper.loggedIn) menu.LogIn(); else menu.LogOut();
			Console.WriteLine(keeper.loggedIn ? "signed in" : "signed out");
		}
		// Retry and Menu act only while Player.state is Dead.
		if (key == ConsoleKey.R && player && Player.state == State.Dead) player.Retry();
		if (key == ConsoleKey.M && player && Player.state == State.Dead) player.Menu();
	}

	static void Status()
	{
		GameObject camera = GameObject.FindWithTag("MainCamera");
		var texts = UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Select(t => ((GUIText)t).text)
			.Concat(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Text)).Select(t => ((UnityEngine.UI.Text)t).text));
		Console.WriteLine("[" + Application.loadedLevelName + "] fade " + (camera ? camera.guiTexture.color.a.ToString("0.00") : "-") + " | " + string.Join(" | ", texts));
	}

	static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
	}

	static ConsoleKey ReadKey()
	{
		if (!Console.IsInputRedirected) return Console.ReadKey(true).Key;
		int c = Console.In.Read();
		// At the end of redirected input the reader thread parks forever instead of spinning on
		// -1.
		if (c < 0) Thread.Sleep(Timeout.Infinite);
		// Letters are uppercased because ConsoleKey letter values equal the uppercase characters,
		// so 'p' gives ConsoleKey.P.
		return c == ' ' ? ConsoleKey.Spacebar : (ConsoleKey)char.ToUpperInvariant((char)c);
	}
}
