// The start: does the engine's part on the stand-in. It builds each scene's objects as the scene
// file would (no scene files are written), runs frames and takes typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Runs before any Host member is first used, so both Main and a direct call to Run install the
	/// scene builder before Engine.Load needs it.
	/// </summary>
	static Host()
	{
		// Makes State and the Vector3 and Color ToString methods print numbers with a dot,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.buildScene = Build;
	}

	public static void Main()
	{
		Run("load MenuScene");
		Console.WriteLine(State());
		string line;
		// Stops when a script calls Application.Quit, when input ends, or on a line that reads
		// quit once trimmed. A failing command prints its message instead, and the state line
		// follows every command, failed or not.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Console.WriteLine(State());
		}
	}

	/// <summary>One typed command: the input it gives and the frames it runs.</summary>
	public static void Run(string line)
	{
		// Empty entries are dropped, so extra spaces are harmless. A command missing an argument
		// throws IndexOutOfRangeException, which Main reports like any other error.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// A tap takes two frames: a press with the pointer on the named object's position,
			// then a release at the same spot. Each flag is cleared after its frame, so scripts
			// see it once.
			case "tap":
				Input.mousePosition = Named(w[1]).transform.position;
				Input.mouseDown = true;
				Engine.Frame();
				Input.mouseDown = false;
				Input.mouseUp = true;
				Engine.Frame();
				Input.mouseUp = false;
				break;
			case "key": Hold(w[1], 1); break;
			case "hold": Hold(w[1], int.Parse(w[2])); break;
			case "wait": for (int n = int.Parse(w[1]); n > 0; n--) Engine.Frame(); break;
			// Calls the method on the object's scripts with an optional true or false, or null
			// when none is given. An object that is inactive in its hierarchy ignores the call,
			// and no frame runs.
			case "button": Named(w[1]).SendMessage(w[2], w.Length > 3 ? bool.Parse(w[3]) : null); break;
			// The waterfall is under PlayerHeli, so hit, trigger and collide do nothing until the
			// helicopter is active.
			case "hit": Named("waterfall").SendMessage("OnParticleCollision", Named(w[1])); break;
			case "trigger": Named("PlayerHeli").SendMessage("OnTriggerEnter", ColliderOf(w[1])); break;
			case "collide": Named("PlayerHeli").SendMessage("OnCollisionEnter", new Collision { collider = ColliderOf(w[1]) }); break;
			case "load":
				// Load rebuilds every object, so any GameObject held from before is no longer in
				// the scene.
				if (!Engine.Load(w[1])) throw new ArgumentException("no scene " + w[1]);
				break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	/// <summary>
	/// GetKeyDown sees the key on the first frame only, because pressed is cleared after each
	/// frame, while GetKey sees it on all of them. Names match KeyCode case-insensitively, so key t
	/// gives KeyCode.T.
	/// </summary>
	static void Hold(string name, int frames)
	{
		if (!Enum.TryParse(name, true, out KeyCode key)) throw new ArgumentException("no key " + name);
		Input.pressed.Add(key);
		Input.held.Add(key);
		for (; frames > 0; frames--)
		{
			Engine.Frame();
			Input.pressed.Clear();
		}
		Input.held.Clear();
	}

	/// <summary>
	/// Finds objects whether active or not, taking the first with the name in creation order.
	/// </summary>
	public static GameObject Named(string name) =>
		Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);

	static Collider ColliderOf(string name) =>
		Named(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");

	static GameObject New(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Raycast skips disabled BoxColliders, so a button built with enabled false cannot be tapped
	/// until a script turns its collider on.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, bool enabled)
	{
		var o = New(name, parent, true, x, y);
		o.AddComponent<BoxCollider>().enabled = enabled;
		return o;
	}

	/// <summary>
	/// At z -10 the camera's rays start in front of the buttons at z 0, and Raycast only hits
	/// colliders whose z is at least the ray's.
	/// </summary>
	static Camera NewCamera(string name)
	{
		var o = New(name);
		o.transform.position = new Vector3(0, 0, -10);
		return o.AddComponent<Camera>();
	}

	/// <summary>Builds a scene's objects, as its scene file would.</summary>
	static void Build(string scene)
	{
		// Engine.Load only passes build-list names, so every name but MenuScene is one of Level1
		// to Level10.
		if (scene == "MenuScene") BuildMenu();
		else BuildLevel();
	}

	static void BuildMenu()
	{
		NewCamera("Main Camera").gameObject.tag = "MainCamera";
		var uiRoot = New("UiRoot");
		var panel = New("MenuPanel", uiRoot);
		panel.AddComponent<fade>().MyMenuGroup = panel.AddComponent<UIPanel>();
		// Levels and loading under LevelSelect stay inactive in the hierarchy until LevelSelect is
		// shown.
		var select = New("LevelSelect", active: false);
		var levels = New("Levels", select);
		var menu = uiRoot.AddComponent<MenuScript>();
		menu.UiRoot = uiRoot;
		menu.Levels = select;
		menu.loading = New("loading", select, false);
		var script = select.AddComponent<LevelsScript>();
		script.MenuScene = panel;
		script.menupanel = uiRoot;
		// Locked buttons carry a dark tint and no collider until LevelsScript unlocks them.
		script.levels = Enumerable.Range(1, 10).Select(i => Button(i.ToString(), levels, 2 * i, 0, false)).ToArray();
		// Button i sits at x 2i, two units apart, so a tap reaches only one 1×1 collider. For
		// example, button 3 is at x 6 and back is at x -2.
		foreach (var button in script.levels) button.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
		Button("back", levels, -2, 0, true).AddComponent<SpriteRenderer>();
	}

	/// <summary>One layout serves all ten levels.</summary>
	static void BuildLevel()
	{
		var garage = New("BgGrage");
		string[] colours = { "red", "yellow", "Blue", "Green", "Go" };
		for (int i = 0; i < colours.Length; i++) Button(colours[i], garage, 2 * i, -4, true);
		var garageHeli = New("GarageHeli");
		var uiRoot = New("UiRoot", active: false);
		var play = New("UIGamePlay", active: false);
		// The wreck 2, the three parts and the waterfall are under PlayerHeli, so they stay
		// inactive in the hierarchy until it is activated.
		var heli = New("PlayerHeli", active: false);
		heli.AddComponent<PlayerPlaneSpeed>();
		heli.AddComponent<Rigidbody>();
		New("2", heli, false);
		var parts = new[] { New("body", heli), New("rotor", heli), New("tail", heli) }.Select(p => p.AddComponent<Renderer>()).ToArray();
		var waterfall = New("waterfall", heli);
		waterfall.AddComponent<Particalcollission>();
		waterfall.AddComponent<EllipsoidParticleEmitter>();
		for (int i = 1; i <= 4; i++) New("Fire" + i).tag = "DestroyFire" + i;
		var point = Button("point", null, 0, 10, true);
		point.tag = "point";
		Button("Ground", null, 0, -10, true).tag = "HeliDestroypoint";
		var loading = New("loading", active: false);

		// Each frame runs scripts in the order the objects were created and then the order their
		// components were added, so this order decides which script acts first.
		play.AddComponent<AudioSource>();
		var states = play.AddComponent<GAMEStates>();
		states.failed = New("failed", uiRoot, false);
		states.complete = New("complete", uiRoot, false);
		states.pause = New("pause", uiRoot, false);
		states.butttons = New("buttons", play);
		states.waterfall = waterfall;
		states.SideCam = New("SideCam", active: false);
		states.loading = loading;
		var timer = play.AddComponent<timerscript>();
		timer.time = 120;
		timer.timetext = New("timer", play).AddComponent<TextMesh>();
		var health = play.AddComponent<playerhealth>();
		health.helthtxt = New("healthbar", play).transform;
		health.states = states;

		var crash = heli.AddComponent<HeliDestroy>();
		crash.obj = heli;
		crash.point = point;
		crash.txt = New("text", active: false);
		crash.states = states;

		var picker = New("Garage").AddComponent<rend>();
		picker.reng = parts[0];
		picker.reng2 = parts[1];
		picker.reng3 = parts[2];
		picker.loading = loading;
		picker.BgGrage = garage;
		picker.UiRoot = uiRoot;
		picker.UIGamePlay = play;
		picker.GarageHeli = garageHeli;
		picker.PlayerHeli = heli;
		picker.Controls = New("Controls", active: false);
		picker.uicam = NewCamera("UICamera");

		var fader = New("Fade");
		fader.AddComponent<SpriteRenderer>();
		fader.AddComponent<fagde>();
		var blink = New("Blink");
		blink.AddComponent<pingpong>().temp = blink.AddComponent<UISprite>();
	}

	/// <summary>
	/// Reports the object's own flag, so a child can read on while its parent is off.
	/// </summary>
	static string On(string name) => Named(name).activeSelf ? "on" : "off";

	/// <summary>
	/// Matches exact fields only. Any other colour, such as the locked tint, prints as RGBA text,
	/// for example RGBA(0.00, 0.00, 0.00, 0.50).
	/// </summary>
	static string ColourName(Color c) =>
		new[] { ("white", Color.white), ("red", Color.red), ("yellow", Color.yellow), ("blue", Color.blue), ("green", Color.green), ("gray", Color.gray), ("clear", Color.clear) }
			.FirstOrDefault(n => n.Item2.Equals(c)).Item1 ?? c.ToString();

	/// <summary>One line of what the scene shows now.</summary>
	public static string State()
	{
		string s = Application.loadedLevelName + " |";
		if (Application.loadedLevel == 0)
		{
			// A button reads locked while its collider is off, and otherwise shows its tint's
			// name.
			var buttons = Enumerable.Range(1, 10).Select(i => Named(i.ToString())).Append(Named("back"))
				.Select(b => b.name + ":" + (b.GetComponent<BoxCollider>().enabled ? ColourName(b.GetComponent<SpriteRenderer>().color) : "locked"));
			s += $" menu alpha {Named("MenuPanel").GetComponent<UIPanel>().alpha:0.00} UiRoot {On("UiRoot")} levelselect {On("LevelSelect")}"
				+ $" levels {On("Levels")} buttons {string.Join(" ", buttons)} loading {On("loading")}";
		}
		else
		{
			var heli = Named("PlayerHeli");
			s += $" {(Named("BgGrage").activeSelf ? "garage" : "play")} colour {ColourName(Named("body").GetComponent<Renderer>().material.color)}"
				+ $" {ColourName(Named("rotor").GetComponent<Renderer>().material.color)} {ColourName(Named("tail").GetComponent<Renderer>().material.color)}"
				+ $" heli {On("PlayerHeli")} {heli.transform.position} gravity {(heli.GetComponent<Rigidbody>().useGravity ? "on" : "off")}"
				+ $" controls {On("Controls")} | spray {(GAMEStates.isBtnClick ? "on" : "off")} sidecam {On("SideCam")}"
				+ $" health {playerhealth.health:0.0} bar {Named("healthbar").transform.localScale.x:0.00}"
				+ $" timer {Named("timer").GetComponent<TextMesh>().text} fires {Particalcollission.i}/{Particalcollission.j}/{Particalcollission.k}/{Particalcollission.f}"
				+ $" | point {On("point")} text {On("text")} body {On("body")} wreck {On("2")}"
				+ $" | paused {(GAMEStates.ispauseActive ? "yes" : "no")} timeScale {Time.timeScale} volume {AudioListener.volume}"
				+ $" buttons {On("buttons")} pause {On("pause")} failed {On("failed")} complete {On("complete")} loading {On("loading")}"
				+ $" | fagde {Named("Fade").GetComponent<SpriteRenderer>().color.a:0.00} pingpong {Named("Blink").GetComponent<UISprite>().color.a:0.00}";
		}
		return s + $" | opl {PlayerPrefs.GetInt("opl")}";
	}
}
