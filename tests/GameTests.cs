// The jobs of the scripts in src/, run as the example joins them: its scenes, the stand-in's frames, a user's input.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests() => Example.Start();  // the engine's state is static, so each test starts afresh

	static void Run(params string[] commands) {
		foreach (var command in commands) Example.Run(command);
	}

	static string Text(string name) => GameObject.Find(name).guiText.text;

	[Fact]
	public void StartFromTheMenu() {
		foreach (var start in new[] { "click 540 110", "key R" }) {
			Run("key Escape", "wait 0.1");
			PlayerPrefs.SetInt("highscore", 4);
			PlayerPrefs.SetInt("score", 3);
			PlayerPrefs.SetFloat("zeitscore", 65);
			Run(start, "wait 0.1");
			Assert.Equal("level_a", Application.loadedLevelName);
			Assert.Equal("Score: 0", Text("score"));
			Assert.Equal("Highscore: 4", Text("highscore"));
			Assert.Equal("Time: 00:00:00", Text("zeitscore"));
			Example.Start();
		}
	}
}
