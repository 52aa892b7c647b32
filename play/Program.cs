// The start: does Unity's part on the engine stand-in. It makes each scene's objects in code, as plain
// boxes with the fields that a scene file would set, feeds the player's input and runs the frames.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public const string Level = "Adventure_Island_level_2";

	static void Main(string[] args) {
		// The --editor flag picks OSXEditor, which makes Press send mouse input; without it each
		// tap arrives as an Android touch.
		Application.platform = args.Contains("--editor") ? RuntimePlatform.OSXEditor : RuntimePlatform.Android;
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Register replaces a builder of the same name, so calling Start again, as each test does,
	/// simply reloads a fresh menu; quit is cleared so frames run again after an earlier
	/// Application.Quit.
	/// </summary>
	public static void Start() {
		Engine.Register("Menu", MenuScene);
		Engine.Register(Level, LevelScene);
		Engine.quit = false;
		Engine.Load("Menu");
	}

	// One command of the player's: frames N, tap X Y, space, escape or show NAME...
	public static void Run(string line) {
		// RemoveEmptyEntries drops extra spaces, so a blank line yields no words, FirstOrDefault
		// gives null and the command does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null:
				break;
			case "frames":
				// A missing or non-numeric count throws here instead of being reported as unknown.
				Frames(int.Parse(words[1]));
				break;
			case "tap":
				// Coordinates are screen pixels, and a tap takes two frames, Began then Ended. On
				// the 800 by 480 screen with the camera at the origin, tap 400 288 lands at world
				// (0, (288 - 240) * 10 / 480) = (0, 1), the menu's StartGame.
				var at = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Press(at, TouchPhase.Began);
				Press(at, TouchPhase.Ended);
				break;
			case "space":
				// The key is held for exactly one frame, so GetKeyDown reports it once.
				Input.space = true;
				Frames(1);
				Input.space = false;
				break;
			case "escape":
				Input.escape = true;
				Frames(1);
				Input.escape = false;
				break;
			case "show":
				foreach (var name in words.Skip(1)) {
					// Engine.objects also holds inactive objects, so a hidden object is reported
					// as inactive rather than missing, while a prefab was taken out of the list
					// and is not found.
					var go = Engine.objects.FirstOrDefault(g => g.name == name);
					Console.WriteLine(go ? $"{name} at {go.transform.position}, {(go.activeInHierarchy ? "active" : "inactive")}" : name + " is not in the scene");
				}
				break;
			default:
				Console.WriteLine("unknown: " + line);
				break;
		}
	}

	static void Frames(int count) {
		// Stops early once a frame sets Engine.quit, so a count given after a quit runs nothing.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	// A touch on Android, the mouse in the editor, for one frame.
	static void Press(Vector3 at, TouchPhase phase) {
		if (Application.platform == RuntimePlatform.Android) {
			Input.touches = new[] { new Touch { position = at, phase = phase } };
		} else {
			Input.mousePosition = at;
			Input.mouseDown = phase == TouchPhase.Began;
			Input.mouseUp = phase == TouchPhase.Ended;
		}
		Frames(1);
		// Input is cleared after that frame so the press lasts exactly one frame.
		Input.touches = new Touch[0];
		Input.mouseDown = Input.mouseUp = false;
	}

	/// <summary>
	/// The parent is set after the position, and the parent setter keeps world position, so x, y
	/// and z are world coordinates even for a child.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, float width, float height, bool trigger = true, GameObject parent = null) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent) go.transform.parent = parent.transform;
		var box = go.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return go;
	}

	// A pickup or foe on a tile, in view at z -1.
	static GameObject Put(string name, float x, float y, GameObject tile) => Box(name, x, y, -1, 0.8f, 0.8f, true, tile);

	/// <summary>
	/// Buttons sit at z -2; OverlapPoint takes the lowest z under a point, so a button beats a box
	/// at z 0 behind it.
	/// </summary>
	static GameObject Button(string name, float x, float y) => Box(name, x, y, -2, 0.8f, 0.8f);

	/// <summary>
	/// Sets the public field of script named like the object, for example BG3; if there is no such
	/// field GetField returns null and SetValue throws.
	/// </summary>
	static void Wire(object script, GameObject go) => script.GetType().GetField(go.name).SetValue(script, go);

	static Camera MainCamera() {
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	static void Ads() {
		var go = new GameObject("Admob");
		go.AddComponent<AdMobPlugin>();
		go.AddComponent<Admob>();
	}

	static void MenuScene() {
		MainCamera();
		Box("StartGame", 0, 1, 0, 3, 1);
		Box("Quit", 0, -1, 0, 3, 1);
		new GameObject("Menu").AddComponent<Menu>();
		new GameObject("QuitMenu").AddComponent<QuitMenu>();
		Ads();
	}

	/// <summary>
	/// Built like any box, then Engine.Prefab takes it out of the scene, so it gets no messages
	/// until Instantiate copies it in; gravityScale 0 keeps the copies from falling.
	/// </summary>
	static GameObject Bullet(string name) {
		var go = Box(name, 0, 0, 0, 0.5f, 0.5f);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		go.AddComponent<BulletScript>().speed = 12;
		return Engine.Prefab(go);
	}

	static void Foe(string name, float x, GameObject tile) {
		var go = Put(name, x, -2.5f, tile);
		go.AddComponent<AudioSource>();
		go.AddComponent<Enemy>();
	}

	// Tiles are 20 wide, the camera runs 5 a second; the floor's top is at y -3, the ceiling's bottom at 4.5.
	static void LevelScene() {
		var camera = MainCamera();
		camera.gameObject.AddComponent<Movement>();
		// A child of the camera, so it runs with it. As a solid 1 by 1 box at y -2.5 its bottom is
		// at -3, exactly the floor's top, and the edge tolerance in Touches keeps that as one
		// contact.
		var hero = Box("Hero", -4, -2.5f, 0, 1, 1, false, camera.gameObject);
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<AudioSource>();
		new GameObject("HeroSprite").AddComponent<Animator>().transform.parent = hero.transform;
		var player = hero.AddComponent<Player>();
		player._camera = camera;
		player.retry = Button("Retry", 0, 2);
		player.back = Button("Back", 1, 1);
		player.quit = Button("Quit", 0, 0);
		player.continues = Button("Continue", 0, 3);
		// At world x -20/3, which tap 80 240 reaches with the camera at x 0: (80 - 400) * 10 / 480
		// = -6.67, y 0; z -5 puts it ahead of every other box under that point.
		player.fireButton = Box("FireButton", -20 / 3f, 0, -5, 1, 1);
		player.fireButton.AddComponent<FireButton>();
		player.bulletRed = Bullet("BulletRed");
		player.bulletBlue = Bullet("BulletBlue");
		player.bulletAxe = Bullet("BulletAxe");
		player._jumpVelocity = new Vector3(0, 7, 0);
		player._flyVelocity = new Vector3(0, 3, 0);

		// Pause gets the same four buttons and camera as the player, so both scripts act on one
		// set of objects.
		var quit = new GameObject("Pause").AddComponent<Quit>();
		quit.retry = player.retry;
		quit.back = player.back;
		quit.quit = player.quit;
		quit.continues = player.continues;
		quit._camera = camera;
		new GameObject("Menu").AddComponent<Menu>()._quit = quit.gameObject;
		var score = new GameObject("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<Score>();
		Ads();
		var sun = new GameObject("Sun");
		sun.transform.position = new Vector3(6, 3.5f, 2);
		sun.AddComponent<FollowCamera>();

		// A tall trigger at the camera's right, riding with it. Physics2D pairs colliders only
		// when one of them has a rigidbody, and isKinematic keeps gravity from moving this one.
		var looper = Box("Looper", 6, 0, 0, 0.5f, 10, true, camera.gameObject);
		looper.AddComponent<Rigidbody2D>().isKinematic = true;
		var loop = looper.AddComponent<BGLooper>();
		loop.player = hero;
		var tiles = new GameObject[12];
		for (int k = 0; k < 12; k++) {
			// The first tile's objects carry no number, so names run BG, BG1 up to BG11, each
			// wired to the looper field of that name.
			string n = k == 0 ? "" : k.ToString();
			Wire(loop, tiles[k] = Box("BG" + n, 20 * k, 0, 1, 20, 10));
			Wire(loop, Box("Ceiling" + n, 20 * k, 5, 0, 20, 1, false));
			// Tiles 0 to 3 (x -10 to 70) get a solid floor from -5 to -3; tiles 4 to 11 get a
			// trigger Sea from -5 to -3.5 above a solid SeaHidden from -5.5 to -4.5.
			if (k < 4) {
				Wire(loop, Box("Floor" + n, 20 * k, -4, 0, 20, 2, false));
			} else {
				Wire(loop, Box("Sea" + n, 20 * k, -4.25f, 0, 20, 1.5f));
				var hidden = Box("SeaHidden" + n, 20 * k, -5, 0, 20, 1, false);
				hidden.AddComponent<AudioSource>();
				Wire(loop, hidden);
			}
		}

		// Pickups and foes are children of a tile, so they go wherever the tile is moved.
		var banana = Put("Banana", 2, -2.5f, tiles[0]);
		banana.AddComponent<AudioSource>();
		banana.AddComponent<Banana>();
		Put("Axe", 6, -2.5f, tiles[0]).AddComponent<Axe>();
		Foe("Bee", 16, tiles[1]);
		Put("EggDragonRed", 26, -2.5f, tiles[1]).AddComponent<EggDragonRed>();
		Foe("Fire", 36, tiles[2]);
		Put("EggDragonBlue", 44, -2.5f, tiles[2]).AddComponent<EggDragonBlue>();
		Put("EggDragonBlack", 54, -2.5f, tiles[3]).AddComponent<EggDragonBlack>();
		Put("Wing", 64, -2.5f, tiles[3]).AddComponent<Wing>()._player = player;

		// It falls into the sea, and each touch of SeaHidden sends it up again.
		var octopus = Box("Octopus", 84, -4, -1, 1, 1, false, tiles[4]);
		// Its solid box at y -4 has its bottom at -4.5, on SeaHidden's top.
		octopus.AddComponent<Rigidbody2D>().gravityScale = 3;
		octopus.AddComponent<Octopus>()._jumpVelocity = new Vector3(0, 4, 0);
		// Arms and head are trigger halves 0.25 to either side of the body's centre, children so
		// they move with it.
		Box("OctopusArms", 83.75f, -4, -1, 0.5f, 1, true, octopus).AddComponent<EnemyOctopus>().parent = octopus;
		Box("OctopusHead", 84.25f, -4, -1, 0.5f, 1, true, octopus).AddComponent<EnemyOctopus>().parent = octopus;
	}
}
