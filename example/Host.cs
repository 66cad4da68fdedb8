// The host: plays Unity's part for the game in src/. It builds the four scenes of the build order
// (0 StartLoading, 1 Menu, 2 EndlessGame, 3 LoadingScene), runs frames of 0.02 s and reads one
// command a line: wait S, click NAME, drag X1 Y1 X2 Y2 ..., hit A B, leave A B, move NAME X Y.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene in code and drives the engine from lines read on standard input; the static
/// prefab fields below are filled by PlayScene and read by the scene builder that called it, within
/// the same Load.
/// </summary>
public static class Host {
	/// <summary>
	/// Next free button cell; Button takes it and moves it on, and PlayScene resets it to 0 for
	/// each play scene.
	/// </summary>
	static int cell;
	/// <summary>
	/// Set by PlayScene for the scene being built, so a builder must call PlayScene before reading
	/// them.
	/// </summary>
	static GameObject sprite, particle, spark, explore, bone;
	static Texture2D blank;

	/// <summary>
	/// The loop ends when input runs out or a script calls Application.Quit, which sets
	/// QuitRequested.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null) Command(line);
	}

	/// <summary>
	/// Scenes are added in build-index order, so a scene's position here is the index used by Load
	/// and LoadLevelAsync; Load(0) builds StartLoading and wakes it at once.
	/// </summary>
	public static void Start() {
		Engine.Reset();
		Engine.AddScene("StartLoading", BuildStartLoading);
		Engine.AddScene("Menu", BuildMenu);
		Engine.AddScene("EndlessGame", BuildEndlessGame);
		Engine.AddScene("LoadingScene", BuildLoadingScene);
		Engine.Load(0);
	}

	/// <summary>
	/// Runs one command, then prints the distinct labels of the last frame. A command it cannot
	/// read, or a name with no active object, gets one line and changes nothing.
	/// </summary>
	public static void Command(string line) {
		// Null separators split on any whitespace, and RemoveEmptyEntries makes runs of spaces
		// count once; a blank line returns before anything is printed.
		string[] w = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		List<float> n = new List<float>();
		float value;
		// Only arguments that read as invariant-culture floats go into n, so comparing n.Count
		// with the word count shows whether all were numbers: drag 1 2 x 4 has four arguments but
		// three numbers and is refused.
		foreach (string word in w.Skip(1)) {
			if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) n.Add(value);
		}
		bool pair = w[0] == "hit" || w[0] == "leave";
		// The wait is rounded to whole frames of 0.02 s: wait 1 runs 50 frames and wait 0.5 runs
		// 25. A negative wait is refused, and wait 0 runs none but still prints the last frame's
		// labels.
		if (w[0] == "wait" && w.Length == 2 && n.Count == 1 && n[0] >= 0) {
			for (int i = 0; i < System.Math.Round(n[0] / 0.02f); i++) Engine.Step();
		} else if (w[0] == "drag" && w.Length >= 5 && n.Count == w.Length - 1 && n.Count % 2 == 0) {
			for (int i = 0; i < n.Count; i += 2) Mouse(new Vector3(n[i], n[i + 1]), i == 0, true, false);
			Mouse(new Vector3(n[n.Count - 2], n[n.Count - 1]), false, false, true);
		} else if (w[0] == "click" && w.Length == 2 || pair && w.Length == 3 || w[0] == "move" && w.Length == 4 && n.Count == 2) {
			// For click and move b is a, so only a can be missing and the message names w[1].
			GameObject a = Named(w[1]), b = pair ? Named(w[2]) : a;
			if (a == null || b == null) {
				System.Console.WriteLine("no active object named " + (a == null ? w[1] : w[2]));
				return;
			}
			if (w[0] == "click") {
				// The press lands on the object's screen pixel under the first camera found: with
				// the camera at (0, 0) a button in cell 0 at (-7.5, 4.5) is clicked at pixel (40,
				// 456). With no camera it lands at (0, 0).
				Vector3 p = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(a.transform.position);
				Mouse(p, true, true, false);
				Mouse(p, false, false, true);
			} else {
				// Only x and y come from the command; z is kept.
				if (w[0] == "move") a.transform.position = new Vector3(n[0], n[1], a.transform.position.z);
				if (w[0] == "hit") Hit(a, b);
				if (w[0] == "leave") {
					// Each side gets the other's collider, which is null when that object has
					// none.
					a.SendMessage("OnTriggerExit2D", b.GetComponent<Collider2D>());
					b.SendMessage("OnTriggerExit2D", a.GetComponent<Collider2D>());
				}
				// Hit, leave and move run one frame afterwards so scripts can react before the
				// labels are printed.
				Engine.Step();
			}
		} else {
			System.Console.WriteLine("cannot read: " + line);
			return;
		}
		// Labels holds the OnGUI labels of the last frame stepped; Distinct prints a label drawn
		// twice in that frame once.
		foreach (string label in Engine.Labels.Distinct()) System.Console.WriteLine("label: " + label);
	}

	/// <summary>
	/// One frame with the given button state; the buttons are then cleared, so later frames, such
	/// as those of wait, see none, while the position stays.
	/// </summary>
	static void Mouse(Vector3 position, bool down, bool held, bool up) {
		Engine.SetMouse(position, down, held, up);
		Engine.Step();
		Engine.SetMouse(position, false, false, false);
	}

	/// <summary>
	/// Triggers touch when either collider is a trigger; other bodies collide.
	/// </summary>
	static void Hit(GameObject a, GameObject b) {
		// A missing collider counts as not a trigger and is passed on as null.
		Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
		if (ca != null && ca.isTrigger || cb != null && cb.isTrigger) {
			a.SendMessage("OnTriggerEnter2D", cb);
			b.SendMessage("OnTriggerEnter2D", ca);
		} else {
			a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
			b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
		}
	}

	/// <summary>
	/// The active object of that name; where several share it, the one with a collider.
	/// </summary>
	static GameObject Named(string name) {
		// Engine.Prefab takes prefabs out of the object list, so they are never found here. Inside
		// a hidden parent nothing is found until a script activates it.
		GameObject[] found = Engine.Objects().Where(go => go.name == name && go.activeInHierarchy).ToArray();
		// In Level_4 two objects are named coin; only the inner one has a collider, so click coin
		// or hit ... coin picks it.
		return found.FirstOrDefault(go => go.GetComponent<Collider2D>() != null) ?? found.FirstOrDefault();
	}

	static GameObject Make(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A deactivated object keeps its children out of activeInHierarchy too, so they get no frames
	/// and Named cannot find them.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Returns its argument so it can wrap Make or Hidden.
	/// </summary>
	static GameObject Trigger(GameObject go) {
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	/// <summary>
	/// A button named after its id, in its own 1 x 1 cell of the screen.
	/// </summary>
	static GameObject Button(string id, string layer, GameObject parent) {
		GameObject go = Make(id, parent);
		// cell % 16 gives the column and cell / 16, in integer division, the row, one unit apart
		// from (-7.5, 4.5), which fits in the 16.7 x 10 unit view of the camera at the origin;
		// cell 17 lands at (-6.5, 3.5).
		go.transform.position = new Vector3(-7.5f + cell % 16, 4.5f - cell / 16, 0f);
		cell++;
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<ButtonDefine>().id = id;
		// A null layer leaves the object on its default layer.
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	/// <summary>
	/// Taken out of the scene at once, so it gets no frames and is reached only through the fields
	/// it is assigned to.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		Engine.Prefab(go);
		return go;
	}

	static GameObject Fading(string name) {
		GameObject go = Prefab(name, "SpritePrefab");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<destroy>();
		return go;
	}

	/// <summary>
	/// z -10 puts the camera in front of objects at z 0; each scene makes one, so Camera.main finds
	/// it.
	/// </summary>
	static GameObject MakeCamera() {
		GameObject go = Make("Camera", null);
		go.transform.position = new Vector3(0f, 0f, -10f);
		go.AddComponent<Camera>();
		return go;
	}

	/// <summary>
	/// What both play scenes hold: "Sound" and the prefabs of lines, particles and bones.
	/// </summary>
	static SoundManager PlayScene() {
		// Sounds must be filled before the scene wakes, since SoundManager.Awake makes one source
		// per clip; 16 clips cover indexes 0 to 15, and each name is what the stub audio logs.
		cell = 0;
		SoundManager sounds = Make("Sound", null).AddComponent<SoundManager>();
		sounds.Sounds = new AudioClip[16];
		for (int i = 0; i < 16; i++) {
			sounds.Sounds[i] = new AudioClip();
			sounds.Sounds[i].name = "sound " + i;
		}
		sprite = Prefab("SpritePrefab", "SpritePrefab");
		sprite.AddComponent<Rigidbody2D>();
		sprite.AddComponent<fan>();
		particle = Fading("particle");
		spark = Fading("spark");
		explore = Fading("Explore");
		bone = Fading("Bone");
		// One 1 x 1 texture shared as the particle texture of every script given one.
		blank = new Texture2D(1, 1);
		return sounds;
	}

	static void BuildStartLoading() {
		StartLoading bar = Make("StartLoading", null).AddComponent<StartLoading>();
		bar.Mid = Prefab("Mid", null);
		bar.Tail = Prefab("Tail", null);
	}

	static void BuildLoadingScene() {
		LoadingScene bar = Make("LoadingScene", null).AddComponent<LoadingScene>();
		bar.Mid = Prefab("Mid", null);
		bar.Tail = Prefab("Tail", null);
	}

	/// <summary>
	/// Menu, hud, GLDraw and PlayerScors share the camera object, and the engine runs a disabled
	/// script not at all, so GLDraw stays idle until a script enables it.
	/// </summary>
	static void BuildMenu() {
		SoundManager sounds = PlayScene();
		GameObject ballPrefab = Prefab("ball", "ball");
		ball ballScript = ballPrefab.AddComponent<ball>();
		ballScript.particle = particle;
		ballScript.particleTexture = blank;
		ballPrefab.AddComponent<Rigidbody2D>();
		ballPrefab.AddComponent<BoxCollider2D>();
		ballPrefab.AddComponent<Animation>();
		GameObject goalPrefab = Prefab("goal", "goal");
		goalPrefab.AddComponent<goal>();
		Trigger(goalPrefab);

		GameObject cam = MakeCamera();
		cam.AddComponent<Animation>();
		Menu menu = cam.AddComponent<Menu>();
		hud hud = cam.AddComponent<hud>();
		GLDraw draw = cam.AddComponent<GLDraw>();
		PlayerScors scors = cam.AddComponent<PlayerScors>();
		menu.SoundGenerater = sounds.gameObject;
		menu.ball = ballPrefab;
		menu.goal = goalPrefab;
		hud.myfont = hud.mySummaryfont = new Font();
		draw.material = new Material(null);
		draw.SpritePrefab = sprite;
		draw.enabled = false;

		foreach (string id in new[] { "Play", "Quit", "Select_Levels", "Endless_Level", "LevelsToUp", "LevelsAndEndlessToUp", "LeftToRightA", "RightToLeftB", "LeftToRightB", "Gift", "Pause", "HomeBtn" }) {
			Button(id, "Main", null);
		}
		menu.HowToPlay = Button("HowToPlay", "Main", null);
		menu.HowToPlay.SetActive(false);
		menu.EntireMenuAnimations = Make("EntireMenuAnimations", null);
		menu.EntireMenuAnimations.AddComponent<Animation>();
		menu.BgPic = new List<GameObject>();
		for (int i = 0; i < 5; i++) menu.BgPic.Add(Hidden("BgPic" + i, null));

		GameObject list = Make("LevelList", null);
		// One LevelList object is shared by Menu, hud and PlayerScors.
		menu.LevelsListBtn = hud.LevelList = scors.LevelList = list;
		// 36 level buttons on layer Levels with idLevel 1 to 36, each holding hidden lock and star
		// children.
		for (int i = 1; i <= 36; i++) {
			GameObject level = Button("level" + i, "Levels", list);
			level.GetComponent<ButtonDefine>().who = "Levels";
			level.GetComponent<ButtonDefine>().idLevel = i;
			foreach (string child in new[] { "lock", "OneStar", "TwoStar", "ThreeStar" }) Hidden(child, level);
		}

		// Hidden, so its buttons cannot be clicked by name until a script shows the summary.
		GameObject summary = Hidden("SummaryList", null);
		summary.AddComponent<Animation>();
		menu.SummaryList = summary;
		foreach (string id in new[] { "Summary_NextLevel", "Summary_RestartCurrentLevel", "Summary_SelectLevels" }) Button(id, "Summary", summary);
		hud.StarA = Hidden("StarA", summary);
		hud.StarB = Hidden("StarB", summary);
		hud.StarC = Hidden("StarC", summary);
		foreach (GameObject star in new[] { hud.StarA, hud.StarB, hud.StarC }) star.AddComponent<Animation>();
		hud.Title_Cleared = Hidden("Title_Cleared", summary);
		hud.Title_Failed = Hidden("Title_Failed", summary);
		hud.SummaryBg = Make("SummaryBg", summary);

		menu.PauseBtn = Hidden("PauseBtn", null);
		foreach (string id in new[] { "Pause_Restart", "Pause_HomeBtn", "Pause_Sound", "Pause_Back", "Pause_SelectBtn" }) Button(id, "Pause", menu.PauseBtn);
		menu.PauseBtn_SoundOn = Hidden("PauseBtn_SoundOn", menu.PauseBtn);
		// Sound off starts shown and sound on hidden.
		menu.PauseBtn_SoundOff = Make("PauseBtn_SoundOff", menu.PauseBtn);
		Make("LineDistance", null).AddComponent<LineDistance>();

		menu.GameLevels = Make("GameLevels", null);
		// 24 hidden levels, each with a start marker at (-6, 3) and a goal marker at (6, -3); only
		// Level_4 gets the level objects.
		for (int i = 1; i <= 24; i++) {
			GameObject level = Hidden("Level_" + i, menu.GameLevels);
			Make("Ball_Start_Position", level).transform.position = new Vector3(-6f, 3f, 0f);
			Make("Goal_Position", level).transform.position = new Vector3(6f, -3f, 0f);
			if (i == 4) BuildLevelObjects(level);
		}
	}

	/// <summary>
	/// One of each level object, in Level_4.
	/// </summary>
	static void BuildLevelObjects(GameObject level) {
		Trigger(Make("coin", Make("coin", level)));
		GameObject bubbleObject = Trigger(Make("bubble", level));
		bubble bubbleScript = bubbleObject.AddComponent<bubble>();
		bubbleScript.particle = particle;
		bubbleScript.particleTexture = blank;
		bubbleObject.AddComponent<Rigidbody2D>();
		GameObject laser = Make("Laser", level);
		LaserControl control = laser.AddComponent<LaserControl>();
		control.LaserOn = Hidden("LaserOn", laser);
		control.LaserLight = Trigger(Hidden("LaserLight", laser));
		control.LaserLight.AddComponent<Laser>();
		GameObject fireA = Trigger(Make("MagicFireA", level)), fireB = Trigger(Make("MagicFireB", level));
		fireB.transform.position = new Vector3(5f, 2f, 0f);
		foreach (GameObject fire in new[] { fireA, fireB }) {
			MagicFire magic = fire.AddComponent<MagicFire>();
			// Each fire's OtherFire is the other one; fireB sits at (5, 2) and fireA stays at the
			// origin.
			magic.OtherFire = fire == fireA ? fireB : fireA;
			magic.spark = spark;
		}
		Make("Ding_Collider", level).AddComponent<BoxCollider2D>();
		Trigger(Make("wind", level));
		Make("Bones", level).AddComponent<deathBone>().Bone = bone;
		Make("Star", level).AddComponent<starrotation>();
		GameObject rope = Make("Rope", level);
		rope.AddComponent<LineRenderer>();
		DrawLine line = rope.AddComponent<DrawLine>();
		line.box = Make("box", rope);
		line.bar = Make("bar", rope);
	}

	/// <summary>
	/// EndlessGameControl sits on the camera it moves, and it and the buttons share the one Ball
	/// object as MyBall.
	/// </summary>
	static void BuildEndlessGame() {
		SoundManager sounds = PlayScene();
		GameObject bg = Prefab("BgPic", null);
		GameObject[] trees = new GameObject[9];
		for (int i = 0; i < 9; i++) trees[i] = Prefab("BgTrees" + i, null);

		GameObject cam = MakeCamera();
		EndlessGameBtn buttons = cam.AddComponent<EndlessGameBtn>();
		EndlessGameHUD hud = cam.AddComponent<EndlessGameHUD>();
		EndlessGameBgMaker maker = cam.AddComponent<EndlessGameBgMaker>();
		GLDraw draw = cam.AddComponent<GLDraw>();
		EndlessGameControl control = cam.AddComponent<EndlessGameControl>();
		maker.BgPic = bg;
		maker.BgTrees = trees;
		maker.BgLayerSpeedModifier = 0.5f;
		maker.TreesLayerSpeedModifier = 0.8f;
		draw.material = new Material(null);
		draw.SpritePrefab = sprite;
		hud.myfont = hud.mySummaryfont = new Font();

		GameObject ballObject = Make("Ball", null);
		EndlessGameBall ballScript = ballObject.AddComponent<EndlessGameBall>();
		ballScript.Mycam = cam;
		ballScript.particle = particle;
		ballScript.particleTexture = blank;
		ballScript.Explore = explore;
		ballObject.AddComponent<Rigidbody2D>();
		ballObject.AddComponent<BoxCollider2D>();
		ballObject.tag = "ball";
		control.MyBall = buttons.MyBall = ballObject;
		buttons.SoundGenerater = sounds.gameObject;

		// The pause button stays on the default layer, while its menu buttons go on Pause.
		Button("Pause", null, null);
		buttons.PauseBtn = Hidden("PauseBtn", null);
		foreach (string id in new[] { "Restart", "HomeBtn", "Sound", "Back" }) Button(id, "Pause", buttons.PauseBtn);
		buttons.PauseBtn_SoundOn = Hidden("PauseBtn_SoundOn", buttons.PauseBtn);
		buttons.PauseBtn_SoundOff = Make("PauseBtn_SoundOff", buttons.PauseBtn);
		buttons.Summary_Show = hud.Summary_Show = Make("Summary_Show", null);
		Button("Summary_Restart", null, buttons.Summary_Show);
		// With the camera at y 0 this collider lies half a unit above the bottom of the view.
		Make("EndlessGame_Collider", null).AddComponent<BoxCollider2D>().transform.position = new Vector3(0f, -4.5f, 0f);
		Make("LineDistance", null).AddComponent<EndlessGameLineDistance>();
	}
}
