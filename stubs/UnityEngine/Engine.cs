// A plain stand-in of the Unity engine: the host's side, with the build list, the scene's objects and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string[] levels;
		public static bool quit;
		internal static string pending;
		static Action<string> buildScene;
		static int frame;
		static bool wasHeld;
		static readonly List<(Object owner, float due, Action run)> timers = new List<(Object, float, Action)>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Starts afresh with the host's build list and scene builder, and loads the first level.
		public static void Start(string[] buildList, Action<string> build) {
			foreach (var o in objects.ToList()) o.Kill();
			timers.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			GUI.drawn.Clear();
			Input.mousePosition = new Vector3(0, 0);
			Input.mouseHeld = wasHeld = false;
			Input.key = null;
			Input.vertical = 0;
			Input.touchCount = 0;
			Time.time = frame = 0;
			quit = false;
			levels = buildList;
			buildScene = build;
			pending = levels[0];
			Load();
		}

		internal static void Later(Object owner, float seconds, Action run) => timers.Add((owner, Time.time + seconds, run));

		// One frame of Time.deltaTime.
		public static void Frame() {
			Time.time = ++frame * Time.deltaTime;
			Input.mouseDown = Input.mouseHeld && !wasHeld;
			wasHeld = Input.mouseHeld;
			foreach (var a in Live<AudioSource>()) a.Advance(Time.deltaTime);
			var scripts = Live<MonoBehaviour>();
			var routines = scripts.SelectMany(s => s.routines.Select(r => (s, r))).ToList();
			foreach (var s in scripts) {
				if (!s.started && s) {
					s.started = true;
					s.Send("Start");
				}
			}
			// FixedUpdate runs exactly once a frame here, with the same 0.02 s step as Update;
			// Unity runs it on its own fixed clock, zero or more times per frame.
			Send("FixedUpdate");
			Physics();
			Send("Update");
			foreach (var (s, r) in routines) {
				if (s && !r.MoveNext()) s.routines.Remove(r);
			}
			foreach (var t in timers.Where(t => t.due <= Time.time + 0.001f).ToList()) {
				timers.Remove(t);
				if (t.owner) t.run();
			}
			GUI.drawn.Clear();
			Send("OnGUI");
			if (pending != null) Load();
		}

		static List<T> Live<T>() where T : Component => objects.SelectMany(o => o.components.OfType<T>()).ToList();

		static void Send(string message) {
			foreach (var s in Live<MonoBehaviour>()) {
				if (s) s.Send(message);
			}
		}

		static void Physics() {
			foreach (var body in Live<Rigidbody2D>()) body.Step(Time.deltaTime);
			var boxes = Live<Collider2D>();
			foreach (var a in boxes) {
				foreach (var b in boxes) {
					// Any overlap with a body on either side sends OnTriggerEnter2D here; Unity
					// also needs one of the colliders to be marked as a trigger.
					if (a != b && a && b && (a.rigidbody2D || b.rigidbody2D) && Overlap(a, b) && touching.Add((a, b))) {
						foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter2D", b);
					}
				}
			}
			touching.RemoveWhere(p => !p.Item1 || !p.Item2 || !Overlap(p.Item1, p.Item2));
		}

		static bool Overlap(Collider2D a, Collider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
		}

		// Every object not kept by DontDestroyOnLoad goes, and the host builds the level's scene.
		static void Load() {
			foreach (var o in objects.Where(o => !o.kept).ToList()) o.Kill();
			Application.loadedLevel = Array.IndexOf(levels, pending);
			var scene = pending;
			pending = null;
			buildScene(scene);
		}
	}
}
