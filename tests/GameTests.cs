// The jobs of the scripts in src/, run as the example joins them: its scenes, the stand-in's frames, a user's input.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// On the 800 × 600 screen with the camera's 5-unit half height, these point from the centre to
	/// world (5, 0), (-5, 0), (0, 5) and (0, -5); Right, for example, is x = (2 × 700 / 800 − 1) ×
	/// 6.67 = 5.
	/// </summary>
	const string Right = "mouse 700 300", Left = "mouse 100 300", Up = "mouse 400 600", Down = "mouse 400 0";

	public GameTests() => Example.Start();  // the engine's state is static, so each test starts afresh

	static void Run(params string[] commands) {
		foreach (var command in commands) Example.Run(command);
	}

	// Frame by frame until done, for at most 10 s of game time.
	static void Until(Func<bool> done) {
		// 500 steps of 0.02 s is 10 s; the final assert fails the test when done never came true.
		for (var i = 0; i < 500 && !done(); i++) Example.Run("wait 0.02");
		Assert.True(done());
	}

	static string Text(string name) => GameObject.Find(name).guiText.text;
	static string Level => Application.loadedLevelName;
	static GameObject Duck => GameObject.Find("duck");

	/// <summary>
	/// Console output goes to the returned writer for the rest of the test, so lines printed by
	/// Application.ExternalCall can be compared.
	/// </summary>
	static StringWriter Page() {
		var page = new StringWriter();
		Console.SetOut(page);
		return page;
	}

	[Fact]
	public void IntroPlaysToTheMenu() {
		var duck = Duck.transform;
		var title = GameObject.Find("title").guiText;
		Run("wait 3.5");
		Assert.True(duck.localScale.y < 0.9f && duck.localScale.x == 1);
		Assert.Equal(1, title.color.a);
		Run("wait 3");
		Assert.True(duck.localScale.x < 0.9f);
		Assert.InRange(title.color.a, 0.4f, 0.6f);  // halfway through the 3 s fade-out
		Assert.InRange(duck.position.y, 2.7f, 2.75f);
		// The intro's clip, as Example builds it, lasts 10 s: the level is still the intro at 3.5
		// + 3 + 3.4 = 9.9 s and the Menu at 10.1 s.
		Run("wait 3.4");
		Assert.Equal("intro", Level);
		Run("wait 0.2");
		Assert.Equal("Menu", Level);
		// Each way out restarts the intro and must reach the Menu in one command; click 760 15 is
		// GUI point (760, 585), since GUI y runs down from 600.
		foreach (var leave in new[] { "click 760 15", "key Jump", "key Escape" }) {
			Example.Start();
			Run(leave);
			Assert.Equal("Menu", Level);
		}
	}

	[Fact]
	public void StartFromTheMenu() {
		foreach (var start in new[] { "click 540 110", "key R" }) {
			// Escape leaves the intro for the Menu, whose Start button is at GUI y 600 − 110 =
			// 490; the prefs are set after five Menu frames.
			Run("key Escape", "wait 0.1");
			PlayerPrefs.SetInt("highscore", 4);
			PlayerPrefs.SetInt("score", 3);
			PlayerPrefs.SetFloat("zeitscore", 65);
			Run(start);
			Assert.Equal("level_a", Level);
			Assert.Equal(0, PlayerPrefs.GetInt("score"));
			Assert.Equal(0, PlayerPrefs.GetFloat("zeitscore"));
			Assert.Equal(4, PlayerPrefs.GetInt("highscore"));
			Example.Start();
		}
	}

	[Fact]
	public void ReplayTheIntroFromTheMenu() {
		foreach (var replay in new[] { "click 540 60", "key I" }) {
			Run("key Escape", replay, "wait 1");
			Assert.Equal("intro", Level);
		}
		// Two replays of the intro still leave a single gameMusic object in the scene.
		Assert.Single(Engine.objects, o => o.name == "gameMusic");
	}

	// A level with a duckling collected and lost on the top wall: back to the Menu with highscore 1.
	static void ScoreAndLose() {
		// In level_a the ducklings sit at x 1.5 and 2.5, in the direction of Right; steering Up
		// afterwards heads for the top wall at y 4.8.
		Run("key Escape", "key R", Right, "down");
		Until(() => PlayerPrefs.GetInt("score") == 1);
		Run(Up);
		Until(() => Level == "Menu");
		Run("up");
	}

	[Fact]
	public void ClearHighscores() {
		foreach (var clear in new[] { "click 540 80", "key C" }) {
			ScoreAndLose();
			Run("wait 0.1");
			Assert.Equal("Current Highscore 001", Text("txt_highscore"));
			Run(clear);
			Assert.Equal("Current Highscore 000", Text("txt_highscore"));
			Assert.Equal("Achieved in 00:00:00", Text("txt_hightime"));
			Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
			Example.Start();
		}
	}

	[Fact]
	public void QuitFromTheMenuOrALevel() {
		Run("key Escape", "click 540 35");
		Assert.True(Engine.quit);
		Example.Start();
		// Escape, which led from the intro to the Menu, quits once a level is running.
		Run("key Escape", "key R", "wait 0.1");
		Assert.False(Engine.quit);
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SteerWithTheMouse() {
		// Half a second, 25 frames, steering towards Up: the duck faces 90° and has moved up
		// without drifting in x.
		Run("key Escape", "key R", Up, "down", "wait 0.5");
		Assert.Equal(90, Duck.transform.eulerAngles.z, 0.01);
		Assert.InRange(Duck.transform.position.y, 0.3f, 1);
		Assert.Equal(0, Duck.transform.position.x, 0.01);
		Example.Start();
		Run("key Escape", "key R", Right, "down");
		Until(() => PlayerPrefs.GetInt("score") == 2);
		Run("wait 0.1");
		var duck = Duck.transform.position;
		// Counts Renderers on objects parented, directly or deeper, under the duck; after two
		// collections two followers trail 0.5 units apart to its left.
		var followers = Duck.transform.GetComponentsInChildren<Renderer>();
		Assert.Equal(2, followers.Length);
		for (var i = 0; i < 2; i++) {
			Assert.Equal(duck.x - 0.5f * (i + 1), followers[i].transform.position.x, 0.1);
			Assert.Equal(duck.y, followers[i].transform.position.y, 0.1);
		}
	}

	[Fact]
	public void CollectADuckling() {
		var page = Page();
		// Pressing only after 2 s puts the collect time, and so the best time, at about 2 s.
		Run("key Escape", "key R", Right, "wait 2", "down");
		Until(() => PlayerPrefs.GetInt("score") == 1);
		Assert.Equal("Score: 1", Text("score"));
		Assert.Equal("Highscore: 1", Text("highscore"));
		Assert.Equal("Best Time: 00:00:02", Text("zeithighscore"));
		Assert.True(Duck.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("score()\n", page.ToString());
	}

	[Fact]
	public void LevelShowsScoresAndTime() {
		Run("key Escape");
		PlayerPrefs.SetInt("highscore", 4);
		PlayerPrefs.SetFloat("zeithighscore", 75);
		Run("key R", "wait 0.1");
		Assert.Equal("Score: 0", Text("score"));
		Assert.Equal("Highscore: 4", Text("highscore"));
		Assert.Equal("Best Time: 00:01:15", Text("zeithighscore"));
		Run("wait 2");
		Assert.Equal("Time: 00:00:02", Text("zeitscore"));
	}

	[Fact]
	public void LevelDoneLoadsTheNextWithTheTimeCarriedOn() {
		Run("key Escape", "key R", Right, "wait 2", "down");
		Until(() => PlayerPrefs.GetInt("score") == 2);
		// 24 frames after the second duckling the level is still level_a; the 25th, 0.5 s after,
		// loads level_c.
		Run("wait 0.48");
		Assert.Equal("level_a", Level);
		Run("wait 0.02");
		Assert.Equal("level_c", Level);
		Run("wait 0.02");
		Assert.Equal("Time: 00:00:03", Text("zeitscore"));
		Assert.Equal("Score: 2", Text("score"));
	}

	[Fact]
	public void BarrierEndsTheGame() {
		Run("key Escape", "key R", Up, "down");
		PlayerPrefs.SetInt("score", 3);
		PlayerPrefs.SetFloat("zeitscore", 5);
		var animator = Duck.GetComponent<Animator>();
		Until(() => animator.trigger == "isDead");
		var stop = Duck.transform.position;
		// Once dead the duck holds its y for 24 frames, and the Menu loads on the 25th.
		Run("wait 0.48");
		Assert.Equal(stop.y, Duck.transform.position.y);
		Assert.Equal("level_a", Level);
		Run("wait 0.02");
		Assert.Equal("Menu", Level);
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Assert.Equal(0, PlayerPrefs.GetFloat("zeitscore"));
	}

	[Fact]
	public void SecretLevel() {
		var page = Page();
		// Down steers towards the secret box at (0, -3).
		Run("key Escape", "key R", Down, "down");
		Assert.True(GameObject.Find("gameMusic"));
		Until(() => Level == "secret");
		Assert.Equal("status(\"You found the secret level, congratulations!\")\n", page.ToString());
		Run("wait 0.02");
		// gameMusic lasted from the intro into level_a, but one frame into the secret level it is
		// gone.
		Assert.False(GameObject.Find("gameMusic"));
		Run(Up);
		Until(() => Level == "level_c");
		Run("wait 0.02");
		Assert.True(GameObject.Find("secretMusic"));
		Until(() => Level == "Menu");  // on the top wall; the secret level once more brings no second secretMusic
		Run("key R", Down);
		Until(() => Level == "secret");
		Run("wait 0.02");
		Assert.Single(Engine.objects, o => o.name == "secretMusic");
	}

	[Fact]
	public void GameOverScreenShowsTheHighscore() {
		PlayerPrefs.SetInt("highscore", 7);
		PlayerPrefs.SetFloat("zeithighscore", 83);
		Run("key Escape", "wait 0.02");
		Assert.Equal("Current Highscore 007", Text("txt_highscore"));
		Assert.Equal("Achieved in 00:01:23", Text("txt_hightime"));
	}

	// A higher score always stores the time; an equal one only a faster time.
	[Theory]
	[InlineData(0, 100, 0.5f)]
	[InlineData(1, 100, 0.5f)]
	[InlineData(1, 0.25f, 0.25f)]
	public void HighscoreRule(int highscore, float best, float stored) {
		// The collect time is about 0.5 s: it is stored over highscore 0, and over an equal score
		// when faster than 100, but not when slower than 0.25.
		Run("key Escape");
		PlayerPrefs.SetInt("highscore", highscore);
		PlayerPrefs.SetFloat("zeithighscore", best);
		Run("key R", Right, "down");
		Until(() => PlayerPrefs.GetInt("score") == 1);
		Assert.Equal(stored, PlayerPrefs.GetFloat("zeithighscore"), 0.1);
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
	}

	// From the last level to the first of the build list: the intro, seen already, hands on to the Menu.
	[Fact]
	public void LastLevelWrapsToTheIntro() {
		Run("key Escape", "key R", Right, "down");
		Until(() => Level == "level_c");
		// level_c's ducklings lie to the left, at x -1.5, -2.5 and -3.5.
		Run(Left);
		Until(() => Level != "level_c");
		Assert.Equal("intro", Level);
		Run("wait 0.02");
		Assert.Equal("Menu", Level);
	}
}
