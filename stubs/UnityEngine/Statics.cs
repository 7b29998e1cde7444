// A plain stand-in of the Unity engine: time, input, screen, GUI, log, application and player prefs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape, R, I, C }

	// The host sets what the user does; scripts read it.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static string key;  // the key or button pressed in this frame
		public static float vertical;
		public static int touchCount;
		internal static bool mouseDown;

		public static bool GetKeyDown(KeyCode k) => key == k.ToString();
		public static bool GetButton(string buttonName) => key == buttonName;
		public static float GetAxis(string axisName) => axisName == "Vertical" ? vertical : 0;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class GUI {
		public static readonly List<string> drawn = new List<string>();  // the buttons of the last frame

		// True in the frame in which the left button goes down inside; GUI y runs down from the top.
		public static bool Button(Rect r, string text) {
			drawn.Add($"[{text}] at {r.x},{r.y} size {r.width}x{r.height}");
			return Input.mouseDown && r.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName => Engine.levels[loadedLevel];
		public static int levelCount => Engine.levels.Length;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = Engine.levels[index];
		public static void Quit() => Engine.quit = true;

		// Prints the call as the hosting web page would get it.
		public static void ExternalCall(string functionName, params object[] args) =>
			Console.WriteLine($"{functionName}({string.Join(", ", args.Select(a => a is string ? $"\"{a}\"" : a))})");
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}
}
