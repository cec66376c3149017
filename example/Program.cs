// The start: does Unity's part. Sets the scenes up, feeds typed input, runs frames, prints what a player sees.
using System;
using System.Linq;
using UnityEngine;

public class Program {
	/// <summary>
	/// Each console line is one Step followed by the Status line. The loop stops when input ends or
	/// when a script has called Application.Quit, which only sets a flag.
	/// </summary>
	public static void Main(string[] args) {
		Open(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Step(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// The table is refilled on every call, overwriting the same keys. Engine.Load then empties the
	/// scene and runs the builder for the given name.
	/// </summary>
	public static void Open(string level) {
		Engine.levels["menu"] = Menu;
		Engine.levels["1"] = Ride;
		Engine.levels["playServices"] = PlayServices;
		Engine.Load(level);
	}

	// Letters are keys held, X,Y a finger (lifted on the last frame), a number the frames.
	public static void Step(string line) {
		// Thirty frames make one second at the fixed frame time of 1/30 second.
		int frames = 30;
		Touch[] finger = { };
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			var xy = word.Split(',');
			// Only a word with exactly one comma is a touch, and a later touch word replaces an
			// earlier one.
			if (xy.Length == 2) finger = new[] { new Touch { position = new(float.Parse(xy[0]), float.Parse(xy[1])) } };
			else if (int.TryParse(word, out var n)) frames = n;
			else foreach (var key in word) Input.keys.Add(key + "");
		}
		for (int i = 1; i <= frames; i++) {
			// The finger stays down in the default Stationary phase until the last frame, where it
			// ends, which is what GUI.Button needs. For example, "600,240 10" holds for nine
			// frames and releases on the tenth.
			if (i == frames && finger.Length > 0) finger[0].phase = TouchPhase.Ended;
			Input.touches = finger;
			Engine.Frame();
		}
		// Keys are held for all frames of this one line and never carry into the next.
		Input.keys.Clear();
	}

	public static GameObject Find(string name) => GameObject.Find(name);
	public static bool Shows(string name) => Find(name).activeInHierarchy;

	public static string Status() {
		var level = Application.loadedLevelName;
		if (level == "menu") return $"menu: loading {Shows("loading")} question {Shows("question")} url {Application.url} quit {Application.quit}";
		if (level == "playServices") return "playServices: camera " + Find("camera").transform.position;
		var bike = Find("bike").GetComponent<MotoController>();
		var score = Find("gameManager").GetComponent<gameManager>();
		var coin = Find("coin");
		// The car_ prefabs never show here, because Ride takes them off the scene list, but their
		// clones do.
		var cars = Engine.objects.Where(g => g.name.StartsWith("car")).Select(g => g.name + " " + g.transform.position.z.ToString("F0"));
		return $"1: bike {bike.transform.position} speed {bike.speed:F1} {bike.animation.playing} {(bike.audio.isPlaying ? bike.audio.clip.name : "silent")} | {score.myLabel.text}, {score.newscore.text}, best {score.bestscore.text}"
			+ $" | crashed {Shows("crashed")} loading {Shows("loading")} left {Shows("left")} right {Shows("right")} | coin {coin.transform.rotation.eulerAngles.z:F0} shows {coin.renderer.enabled}"
			+ $" | road {Find("road").transform.position.z} | {string.Join(", ", cars)} | ads {Find("ads").GetComponent<InterstitialAds>().asks} | counterBG {Find("counterBG").transform.localScale}";
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g, bool solid = false) where T : Component, new() {
		if (solid) g.AddComponent<Collider>();
		return g.AddComponent<T>();
	}

	// The UI stands at y 1000 and up, before the UI camera: one unit a screen pixel.
	static GameObject Ui(string name, float x, float y, GameObject parent = null, float width = 100, float height = 50) {
		var g = Make(name, x, 1000 + y, 10, parent);
		// nguiCam at (0, 1000, 0) turns pixel (x, y) into a ray from (x, 1000 + y) along +z that
		// meets this box, so "play" answers x 350 to 450 and y 275 to 325. Boxes under an inactive
		// parent are left out of raycasts, so yes and no answer only while the question shows.
		g.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return g;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static void Menu() {
		var menu = Add<menuscript>(Make("menu"));
		menu.nguiCam = Add<Camera>(Make("nguiCam", 0, 1000));
		(menu.loading = Make("loading")).SetActive(false);
		menu.question = Make("question");
		Ui("play", 400, 300);
		Ui("quit", 400, 200);
		Ui("yes", 300, 100, menu.question);
		Ui("no", 500, 100, menu.question);
	}

	static void Ride() {
		var bike = Make("bike");
		var moto = Add<MotoController>(bike, true);
		Add<AudioSource>(bike);
		Add<Animation>(bike);
		// As the camera is the bike's child, it moves with the bike. With a far clip of 100,
		// renderers more than 100 units away become invisible and get OnBecameInvisible.
		Add<Camera>(Make("camera", 0, 3, 6, bike)).farClipPlane = 100;
		moto.soundfirst = Clip("soundfirst", 2);
		moto.soundsecond = Clip("soundsecond", 1);
		moto.crashsound = Clip("crashsound", 1.5f);
		moto.nguiCam = Add<Camera>(Make("nguiCam", 0, 1000));
		var score = Add<gameManager>(moto.gameManager = Make("gameManager"));
		(moto.loadingOB = Make("loading")).SetActive(false);
		var crashed = moto.crashedObj = Make("crashed");
		crashed.SetActive(false);
		Ui("restart", 300, 240, crashed);
		Ui("exit", 500, 240, crashed);
		score.newscore = Add<UILabel>(Make("newscore", 0, 0, 0, crashed));
		score.bestscore = Add<UILabel>(Make("bestscore", 0, 0, 0, crashed));
		score.myLabel = Add<UILabel>(moto.counterLabel = Make("counterLabel"));
		// Two 400 by 480 boxes centred at x 200 and x 600 split the 800 by 480 screen into a left
		// and a right half at x 400.
		moto.left = Ui("left", 200, 240, null, 400, 480);
		moto.right = Ui("right", 600, 240, null, 400, 480);
		var hud = Add<resizeRelative>(moto.counterBG = Make("counterBG"));
		hud.widthModifier = 8;
		hud.heightModifier = 16;
		hud.xPosition = 2;
		Add<InterstitialAds>(moto.ads = Make("ads"));
		var coin = Make("coin", 0, 0, -20);
		Add<coin>(coin, true);
		Add<Renderer>(coin);
		Add<AudioSource>(coin).clip = Clip("coinsound", 0.5f);
		var road = Make("road", 0, 0, -50);
		Add<roadmodifier>(road);
		Add<moverscript>(Make("mover", 0, 0, -40), true).whichToMove = road;
		var car = Make("car", 0, 0, -70);
		car.tag = "cars";
		Add<car_script>(car, true);
		var carsMover = Add<CarsMover>(car);
		carsMover.whichToMove = car;
		carsMover.moveNum = 300;
		var prefabs = "abcd".Select(kind => Make("car_" + kind)).ToArray();
		// Once off the scene list, the prefabs get no frames or collisions but can still be
		// cloned. Each clone carries its carscript2 along with the prefab array that every car
		// script shares.
		Engine.objects.RemoveAll(prefabs.Contains);
		foreach (var g in prefabs.Append(Make("car2", 5, 0, -30))) {
			Add<carscript2>(g).cars = prefabs;
			Add<Renderer>(g);
		}
		Make("obstacle", 0, 0, -150).AddComponent<Collider>();
	}

	/// <summary>
	/// One object holds both JSUseExample and PlayGamesService, so a message sent to it reaches
	/// both.
	/// </summary>
	static void PlayServices() {
		var follow = Add<FollowCamera>(Make("camera", 0, 5, -10));
		follow.player = Make("player").transform;
		follow.smooth = 0.1f;
		var services = Make("playServices");
		Add<JSUseExample>(services);
		Add<PlayGamesService>(services);
	}
}
