/*
 * xUnit facts drive the game the way the console host does, through Program's Open, Step and
 * Status, then check the status line, named objects or script fields. Every fact starts with Open,
 * which rebuilds the scene. Statics such as Time.time, PlayerPrefs, Screen, Application's url and
 * quit flag, and the console writer survive between facts, so a fact that changes or relies on one
 * sets it itself. Several facts send a message such as OnTriggerEnter, Move, Dead or PickUp
 * straight to an object instead of playing up to it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

// The engine keeps its state in statics: one class, so one test at a time.
public class Jobs {
	static MotoController Bike => Find("bike").GetComponent<MotoController>();
	static gameManager Score => Find("gameManager").GetComponent<gameManager>();

	[Fact]
	public void Menu() {
		// Each pair is a one-frame input and text the status must contain. Touching play or
		// holding k starts level 1 with the menu's loading object shown. No hides the question,
		// and yes hides it and records a url. Quit sets the quit flag while the question still
		// shows.
		foreach (var (input, status) in new[] { ("400,300", "1: "), ("k", "1: "), ("500,100", "question False url  quit False"), ("300,100", "question False url http://play.google.com/store/apps/details?id=com.example.bikegame quit False"), ("400,200", "question True url  quit True") }) {
			Open("menu");
			var loading = Find("loading");
			Application.url = null;
			Step(input + " 1");
			Assert.True(Status().Contains(status) && loading.activeSelf == (status == "1: "));
		}
		Application.quit = false;
	}

	[Fact]
	public void Ride() {
		Open("1");
		Step("1");
		Assert.True(Bike.transform.position.z == -0.25f / 30 && Status().Contains("run soundfirst"));
		Step("a 70");
		Assert.StartsWith("1: bike (11.7, 0.0, -19.0) speed 15.0 TurnL soundsecond", Status());
		Step("600,240 10");
		Step("w 10");
		Assert.True(Status().StartsWith("1: bike (10.2, 0.0, -30.2) speed 18.3 wheelie") && Score.modifier == 2);
		Step("15");
		Assert.Equal(2, Score.modifier);
		Step("10");
		Assert.Equal(1, Score.modifier);
	}

	[Fact]
	public void CollisionsAndCrash() {
		Open("1");
		Step("85");
		Assert.Matches("15 m, 15 m, .* coin -170 shows False \\| road -50", Status());
		// Takes up to 300 one-frame steps, stopping as soon as the bike script reports its end.
		for (int i = 0; i < 300 && !Bike.end; i++) Step("1");
		Assert.True(Score.dead && !Find("bike").collider.enabled);
		Assert.Matches("speed 0.0 fall crashsound .* road 9817 \\| car 3.* ads 0", Status());
		Step("83");
		Assert.EndsWith("ads 0 | counterBG (100.0, 30.0, 1.0)", Status());
		Step("6");
		Assert.Matches("crashed False .* ads 1", Status());
		Step("3");
		Assert.Contains("crashed True loading False left False right False", Status());
		Assert.False(Shows("counterBG") || Shows("counterLabel"));
	}

	[Fact]
	public void CrashScreen() {
		foreach (var (input, level) in new[] { ("300,240 1", "1"), ("500,240 1", "menu"), ("l 1", "1") }) {
			Open("1");
			var crashed = Find("crashed");
			// Delivers the obstacle contact directly instead of riding the bike to it.
			Find("bike").SendMessage("OnTriggerEnter", Find("obstacle").collider);
			Step("100");
			Step(input);
			// A crashed object different from the one found before shows that the scene was
			// rebuilt.
			Assert.True(Application.loadedLevelName == level && Find("crashed") != crashed && crashed.activeSelf == (level == "menu"));
		}
	}

	[Fact]
	public void Scoring() {
		// Cleared first so that a best score from an earlier fact cannot count here.
		PlayerPrefs.SetInt("bestscore", 0);
		Open("1");
		Step("w 5");
		var points = Score.points;
		Find("bike").SendMessage("OnTriggerEnter", Find("coin").collider);
		Assert.Equal(points + 30, Score.points);
		Step("120");
		Find("gameManager").SendMessage("Dead");
		Step("1");
		points = Score.points;
		Step("30");
		Assert.Contains($"{points} m, {points} m, best {points} m", Status());
		Application.LoadLevel("1");
		Step("2");
		Assert.Contains($"0 m, 0 m, best {points} m", Status());
		PlayerPrefs.SetInt("bestscore", 100000);
		Step("30");
		Assert.Equal(100000, PlayerPrefs.GetInt("bestscore"));
	}

	[Fact]
	public void Coin() {
		Open("1");
		Find("coin").SendMessage("PickUp");
		Assert.True(Find("coin").GetComponent<AudioSource>().isPlaying);
		Step("30");
		Assert.Contains("coin -60 shows False", Status());
		Step("31");
		Assert.Contains("coin -122 shows True", Status());
	}

	[Fact]
	public void Traffic() {
		Open("1");
		Step("30");
		Find("car2").transform.position = new Vector3(5, 0, 500);
		Step("1");
		Assert.Matches("\\| car -60, car_[abcd]\\(Clone\\) 540 \\|", Status());
		// New objects are appended to the scene list, so the last entry is the newest one, here
		// the clone.
		var clone = Engine.objects[^1].transform;
		clone.position = new Vector3(5, 0, 0);
		Step("1");
		clone.position = new Vector3(5, 0, 500);
		Step("1");
		Assert.Equal(-90, Engine.objects[^1].transform.rotation.eulerAngles.x);
	}

	[Fact]
	public void Recycling() {
		Open("1");
		Find("mover").SendMessage("Move");
		Find("car").SendMessage("Move");
		Find("road").SendMessage("moveForward");
		Assert.Contains("road 19684 | car 230", Status());
	}

	[Fact]
	public void HudSizing() {
		Open("1");
		Step("1");
		Screen.width = 1600;
		Step("1");
		Screen.width = 800;
		Assert.Equal("(800.0, 0.0, 0.0)", Find("counterBG").transform.localPosition.ToString());
		Assert.EndsWith("counterBG (200.0, 30.0, 1.0)", Status());
	}

	[Fact]
	public void FollowCamera() {
		Open("playServices");
		Step("1");
		Assert.Equal("playServices: camera (0.0, 4.5, -9.0)", Status());
	}

	[Fact]
	public void PlayServices() {
		var log = new StringWriter();
		// Debug.Log writes to the console, so redirecting it captures the log lines.
		Console.SetOut(log);
		Open("playServices");
		Step("100,380 1");
		Find("playServices").SendMessage("PlayerDisconected");
		Assert.Equal("Player Connected Event received\nPlayer Disconected Event received\n", log.ToString());
	}
}
