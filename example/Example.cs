// The host's part for the scripts in src/, on the Unity stand-in: it builds the scenes they expect
// and feeds them a user's input, a command a line, printing the screen after each.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Example {
	/// <summary>
	/// Index 0 is the scene Engine.Start loads first, and Build picks what to build by these names:
	/// "intro", "Menu", and any other name gets a level, varied below for "level_a", "level_c" and
	/// "secret".
	/// </summary>
	public static readonly string[] BuildList = { "intro", "Menu", "level_a", "level_c", "secret" };

	/// <summary>
	/// Prints the first screen, then runs one command per input line and prints again, until a
	/// script quits or input ends.
	/// </summary>
	public static void Main() {
		Start();
		Console.Write(Show());
		// Engine.quit is checked before reading, so once a command quits, no further line is
		// waited for.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			Run(line);
			Console.Write(Show());
		}
	}

	public static void Start() {
		// Invariant culture makes float.Parse accept "0.5", and makes the screen print points as
		// decimal marks, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 600;
		Engine.Start(BuildList, Build);
	}

	// mouse X Y, down, up, click X Y, key NAME, axis V, touch N, wait SECONDS; each runs at least one frame.
	public static void Run(string command) {
		// Empty entries are dropped, so extra spaces are harmless; a blank line leaves no words,
		// falls to the default and runs no frame.
		var word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Reads word i as a float; a missing or non-numeric word throws.
		float Number(int i) => float.Parse(word[i]);
		var frames = 1;
		switch (word.Length > 0 ? word[0] : "") {
			case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2)); break;
			case "down": Input.mouseHeld = true; break;
			case "up": Input.mouseHeld = false; break;
			// The button is held for one frame so the engine sees it go down, then released; the
			// loop below runs one more frame, so a click takes two.
			case "click":
				Input.mousePosition = new Vector3(Number(1), Number(2));
				Input.mouseHeld = true;
				Engine.Frame();
				Input.mouseHeld = false;
				break;
			case "key": Input.key = word[1]; break;
			case "axis": Input.vertical = Number(1); break;
			case "touch": Input.touchCount = (int)Number(1); break;
			// Seconds become whole frames of Time.deltaTime: wait 0.5 gives 25 frames, wait 2
			// gives 100, and anything under half a frame still gives one.
			case "wait": frames = Math.Max(1, (int)Math.Round(Number(1) / Time.deltaTime)); break;
			default:
				Console.WriteLine("commands: mouse X Y, down, up, click X Y, key Escape|R|I|C|Jump, axis V, touch N, wait SECONDS");
				return;
		}
		for (; frames > 0 && !Engine.quit; frames--) {
			Engine.Frame();
			// Clearing after each frame makes a key a single-frame press, even inside a long wait.
			Input.key = null;
		}
	}

	// The level's name, each text, the buttons, and the other objects by name with position, z angle and scale.
	public static string Show() {
		var screen = new StringBuilder($"== {Application.loadedLevelName} at {Time.time:0.00} s\n");
		foreach (var o in Engine.objects) {
			var t = o.transform;
			if (o.guiText) screen.AppendLine($"  {o.name}: {o.guiText.text}" + (o.guiText.color.a < 1 ? $" (alpha {o.guiText.color.a:0.00})" : ""));
			else screen.AppendLine($"  {o.name} at ({t.position.x:0.00}, {t.position.y:0.00}) angle {t.eulerAngles.z:0} scale ({t.localScale.x:0.00}, {t.localScale.y:0.00})");
		}
		foreach (var button in GUI.drawn) screen.AppendLine("  " + button);
		return Engine.quit ? screen + "quit\n" : screen.ToString();
	}

	/// <summary>
	/// Every scene gets a camera at z -10, tagged MainCamera so that Camera.main finds it, and an
	/// object with Game, named "Menu" in the Menu scene and "Game" otherwise.
	/// </summary>
	static void Build(string scene) {
		Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		var game = Make(scene == "Menu" ? "Menu" : "Game", 0, 0);
		game.AddComponent<Game>();
		if (scene == "intro") {
			var duck = Make("duck", 0, -3);
			var clip = Clip(duck, 10);
			clip.Play();
			var intro = duck.AddComponent<Intro>();
			intro.moveSpeed = 20;
			intro.Times = new[] { 6f, 3f };
			intro.intro = clip;
			var title = Text("title", "Untagged", "Duck Pond");
			title.color = new Color(1, 1, 1, 0);
			var fade = title.gameObject.AddComponent<TextFade>();
			fade.intro = clip;
			fade.offset = 1;
			fade.fadeInSpeed = 2;
			fade.delay = 5;
			fade.fadeOutSpeed = 3;
			Make("gameMusic", 0, 0).AddComponent<gameMusic>();
		} else if (scene == "Menu") {
			Text("txt_highscore", "Untagged", "").transform.parent = game.transform;
			Text("txt_hightime", "Untagged", "").transform.parent = game.transform;
			game.AddComponent<gameOverScreen>();
		} else {
			var duck = Make("duck", 0, 0);
			var movement = duck.AddComponent<DuckMovement>();
			movement.speed = 10;
			movement.isAlive = true;
			movement.duck_child = Box(Make("duck_child", 0, -20), 0.5f, 0.5f);
			movement.duck_child.AddComponent<Renderer>();
			duck.AddComponent<DuckCollider>();
			duck.AddComponent<Rigidbody2D>();
			Box(duck, 1, 1).AddComponent<Animator>();
			Clip(duck, 0.5f);
			// Two or three ducklings to the right in level_a, to the left in level_c, above in secret.
			var (dx, dy, count) = scene == "level_a" ? (1, 0, 2) : scene == "level_c" ? (-1, 0, 3) : (0, 1, 2);
			for (var i = 1; i <= count; i++) Box(Make("duckling", dx * (i + 0.5f), dy * (i + 0.5f), "children"), 0.5f, 0.5f).AddComponent<Rigidbody2D>();
			// The camera shows 5 units up and 5 × 800 / 600 ≈ 6.67 units across from the centre,
			// so walls at x ±6.5 and y ±4.8 close the level just inside the screen edges.
			Box(Make("wall", -6.5f, 0, "barrier"), 0.5f, 10);
			Box(Make("wall", 6.5f, 0, "barrier"), 0.5f, 10);
			Box(Make("wall", 0, 4.8f, "barrier"), 13, 0.5f);
			Box(Make("wall", 0, -4.8f, "barrier"), 13, 0.5f);
			foreach (var name in new[] { "score", "highscore", "zeitscore", "zeithighscore" }) Text(name, "infoGUI", "");
			game.AddComponent<initScores>();
			// Only level_a has the secret-tagged box, 3 units below the duck's start.
			if (scene == "level_a") Box(Make("secret", 0, -3, "secret"), 1, 1);
			if (scene == "secret") Make("secretMusic", 0, 0).AddComponent<secretMusic>();
		}
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y);
		return o;
	}

	static GameObject Box(GameObject o, float width, float height) {
		o.AddComponent<Collider2D>().size = new Vector2(width, height);
		return o;
	}

	static AudioSource Clip(GameObject o, float seconds) {
		var clip = o.AddComponent<AudioSource>();
		clip.length = seconds;
		return clip;
	}

	static GUIText Text(string name, string tag, string text) {
		var t = Make(name, 0, 0, tag).AddComponent<GUIText>();
		t.text = text;
		return t;
	}
}
