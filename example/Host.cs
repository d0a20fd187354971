// The console host: it plays the Unity engine's part through the stand-in in stubs/UnityEngine.cs.
// It builds the scenes in code (no art), runs frames, and passes on the player's keys, clicks and
// collisions, one command a line on standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	const string Help = "commands: frames N | key Escape | click X Y | hit A B | move NAME X Y Z | pref KEY VALUE | show | quit";

	public static void Main()
	{
		// Level 1 is the menu scene registered in Begin.
		Begin(1);
		string line;
		// The loop ends at the end of input, on a line reading quit, or once Application.Quit has
		// set Engine.quit during a frame.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line != "quit")
			Run(line);
	}

	// A fresh engine with the scenes registered, and the level loaded.
	public static void Begin(int level)
	{
		// Reset comes first so that objects, waits, prefs and time left over from an earlier Begin
		// (each test calls it) do not carry into the new world.
		Engine.Reset();
		Engine.scenes[1] = Menu;
		// Only indexes 1 to 4 are registered, so loading any other level throws from the
		// dictionary lookup in Engine.Load.
		Engine.scenes[2] = Engine.scenes[3] = Engine.scenes[4] = Level;
		Engine.Load(level);
	}

	static void Menu()
	{
		var menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		var script = menu.AddComponent<menuScript>();
		// The 31 styles are named "0" to "30", and the tests find buttons by those names.
		script.myskin = new GUISkin(31);
		script.helpscreen = new Texture { name = "helpscreen" };
		script.settings = new Texture { name = "settings" };
	}

	// Level 2's scene, also used for levels 3 and 4.
	static void Level()
	{
		var skin = new GUISkin(31);
		var player = new GameObject("Player") { tag = "Player" };
		new GameObject("PlayerSolider").AddComponent<Animation>();
		new GameObject("rw_ins_point").transform.position = new Vector3(30f, 0f, 0f);
		new GameObject("center_ins_point").transform.position = new Vector3(0f, 0f, 30f);
		// Prefabs stay out of Engine.objects, so they never get Start or Update and Find cannot
		// see them; only their clones enter the scene.
		var bullet = GameObject.Prefab("Bullet").AddComponent<BulletTranslate>();
		bullet.prefabwater = GameObject.Prefab("Water");
		bullet.prefabconcrete = GameObject.Prefab("Concrete");
		var enemy = GameObject.Prefab("Enemy");
		enemy.tag = "Enemy";
		var activation = enemy.AddComponent<CodeActivation>();
		// These fields point at the prefab's own transform and components, and Instantiate remaps
		// them to the clone's, so each spawned enemy watches itself.
		activation.player = player.transform;
		activation.enemy = enemy.transform;
		activation.patrolScript = enemy.AddComponent<PatrolBehavior>();
		activation.AIscript = enemy.AddComponent<StaticEnemyAI>();
		// The attack starts off, and since enabled is a field the clone copies, a clone fires only
		// once CodeActivation enables it.
		activation.AIscript.enabled = false;
		// The bullet prefab is not part of the enemy, so clones keep pointing at the prefab
		// itself.
		activation.AIscript.bullet = bullet.gameObject;
		var spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
		spawner.enemy1 = spawner.enemy2 = enemy;
		var hud = new GameObject("HUD");
		var gui = hud.AddComponent<gameplayGUI>();
		gui.myskin = skin;
		gui.singlejoystick = new GameObject("SingleJoystick");
		gui.staticjoypad = new GameObject("StaticJoypad");
		hud.AddComponent<FireButton>().myskin = skin;
		var flash = new GameObject("FlashLight");
		flash.AddComponent<Light>();
		flash.AddComponent<Lighting>().flashFlg = true;
		new GameObject("Wall");
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}

	/// <summary>
	/// frames, key and click run frames and then print what the last frame drew; hit, move, pref,
	/// show and unknown words return without printing.
	/// </summary>
	public static void Run(string line)
	{
		var a = line.Split(' ');
		switch (a[0])
		{
			case "frames":
				// Each frame is 0.1 s before timeScale, so at timeScale 1 the command frames 20
				// advances two seconds of game time.
				for (int i = int.Parse(a[1]); i > 0; i--)
					Engine.Frame(0.1f);
				break;
			case "key":
				// The key is held for exactly one frame; Enum.Parse throws on any name other than
				// Escape.
				Engine.held.Add((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				Engine.Frame(0.1f);
				Engine.held.Clear();
				break;
			case "click":
				// The click lasts only this frame, and the first GUI.Button containing it takes
				// it, so one click presses at most one button.
				Engine.click = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0f);
				Engine.Frame(0.1f);
				break;
			case "hit":
				var from = GameObject.Find(a[1]);
				// The collision is sent straight to the first object's components, outside any
				// frame, with one contact at its own position and an upward normal; a name Find
				// cannot see gives null and throws here.
				var contact = new ContactPoint { point = from.transform.position, normal = Vector3.up };
				from.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(a[2]), contacts = new[] { contact } });
				return;
			case "move":
				GameObject.Find(a[1]).transform.position = new Vector3(float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4]));
				return;
			case "pref":
				PlayerPrefs.SetString(a[1], a[2]);
				return;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine(Help);
				return;
		}
		foreach (var d in Engine.drawn)
			Console.WriteLine(d);
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + ", timeScale " + Time.timeScale);
		// Reflection lists every public static field of FireButton, so a new one shows up without
		// a change here.
		Console.WriteLine(string.Join(", ", typeof(FireButton).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name + " " + f.GetValue(null))));
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.stored.Select(p => p.Key + "=" + p.Value)));
		foreach (var g in Engine.objects)
			Console.WriteLine(g.name + " " + g.transform.position + (g.activeSelf ? "" : " inactive") + ": " + string.Join(", ", g.components.Select(Describe)));
	}

	static string Describe(Component c)
	{
		var b = c as Behaviour;
		var state = b != null && !b.enabled ? " off" : "";
		if (c is Light)
			state += " intensity " + ((Light)c).intensity.ToString("0.##");
		if (c is AudioSource)
			state += ((AudioSource)c).isPlaying ? " playing" : " stopped";
		if (c is Animation)
			state += " played " + ((Animation)c).played;
		if (c is Transform)
			state += " faces " + ((Transform)c).forward;
		return c.GetType().Name + state;
	}
}
