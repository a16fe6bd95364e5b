// The start: a console host doing the engine player's part. It registers the scenes (0 "menu", 1 to 19 the
// level layout, standing in for the scene files), loads the menu, then runs the commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Start empties the world, registers the scenes and runs one frame, so the menu exists before the
// first command is read.
Game.Start();
// Reading stops at end of input, when ReadLine gives null; each line is run as one command.
for (string line; (line = Console.ReadLine()) != null;) Game.Run(line);

public static class Game
{
	public static void Start()
	{
		// With the invariant culture, float.Parse in Run and the number formats in Status use a
		// dot as the decimal separator on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset destroys every object still registered, so a second Start begins from an empty
		// world.
		Engine.Reset();
		Engine.scenes.Clear();
		Engine.scenes.Add(("menu", Menu));
		// Indices 1 to 19 all build the same Level layout and differ only in build index and name.
		for (int i = 1; i <= 19; i++) Engine.scenes.Add(("level" + i, Level));
		// LoadScene only marks scene 0 as pending; the Frame that follows destroys the old objects
		// and calls the menu builder.
		SceneManager.LoadScene(0);
		Engine.Frame();
	}

	// tap NAME, click X Y, hold X Y SECONDS, wait SECONDS; a status line follows each.
	public static void Run(string command)
	{
		// Repeated spaces give no empty words. A blank line gives no words, so no case matches and
		// only the status line is printed.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word or a non-numeric one throws here, and nothing in Run catches it.
		float Number(int i) => float.Parse(words[i]);
		switch (words.FirstOrDefault())
		{
			case "tap":
				// Find looks only at active objects. The result is null both when no such object
				// exists and when it has no Button.
				var button = GameObject.Find(words[1])?.GetComponent<Button>();
				// After the listeners run, one frame (deltaTime / deltaTime rounds to 1) lets
				// effects such as a pending scene load happen before the status is printed.
				if (button == null) Console.WriteLine("no button " + words[1] + " to tap");
				else { button.onClick.Invoke(); Frames(Time.deltaTime); }
				break;
			// A click lasts one frame: Press runs the button-down frame, then Frames(0) runs none.
			case "click": Press(Number(1), Number(2), Time.deltaTime); break;
			case "hold": Press(Number(1), Number(2), Number(3)); break;
			case "wait": Frames(Number(1)); break;
		}
		Console.WriteLine(Status());
	}

	static void Frames(float seconds)
	{
		// The frame count is seconds × 60, rounded. For example, wait 0.5 gives 30 frames, and
		// anything under 1/120 s gives none.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
	}

	/// <summary>
	/// Only the first frame sees buttonDown, so GetMouseButtonDown is true once per press. For
	/// example, hold 1 runs that frame plus round(59/60 × 60) = 59 more with the button held, 60
	/// frames in all.
	/// </summary>
	static void Press(float x, float y, float seconds)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.buttonDown = Input.button = true;
		Engine.Frame();
		Input.buttonDown = false;
		Frames(seconds - Time.deltaTime);
		Input.button = false;
	}

	static string Status()
	{
		int scene = SceneManager.GetActiveScene().buildIndex;
		// The menu scene builds no UIMANAGER, so the level fields below would not exist there.
		if (scene == 0) return "scene 0: menu";
		var ui = UIMANAGER.inst;
		// Open returns " name" only for an active panel, so "panels" stays bare when both are
		// hidden.
		string Open(GameObject panel) => panel.activeInHierarchy ? " " + panel.name : "";
		// List scans Engine.objects, which still holds inactive objects, filtered by the given
		// test.
		string List(Func<GameObject, bool> which, Func<Transform, string> show) => string.Join(" ", Engine.objects.Where(which).Select(g => show(g.transform)));
		// The "ROT" prefix matches both ROTATOR and ROT2. A missing FINISH leaves the cup value
		// empty.
		return $"scene {scene} | label {(ui.levelno.enabled ? ui.levelno.text : "hidden")} | panels{Open(ui.LCPANEL)}{Open(ui.LFPANEL)}" +
			$" | cup {UnityEngine.Object.FindObjectOfType<FINISH>()?.tm.text} | balls {List(gamemanager.inst.colrdballs.Contains, t => $"({t.position.x:0.0}, {t.position.y:0.0})")}" +
			$" | camera y {Camera.main.transform.position.y:0.0} | rotators {List(g => g.tag.StartsWith("ROT"), t => $"{t.eulerAngles.z:0}")}" +
			$" | rockets x {List(g => g.name == "Rocket", t => $"{t.position.x:0.0}")}";
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, 0) } };
		if (parent != null) g.transform.SetParent(parent.transform);
		return g;
	}

	static GameObject MakeButton(GameObject parent, string name, Action onClick = null)
	{
		var button = Make(name, parent: parent).AddComponent<Button>();
		// With a null onClick, the listener list is unchanged and clicking does nothing unless a
		// script adds a listener.
		button.onClick.AddListener(onClick);
		return button.gameObject;
	}

	static GameObject Panel(GameObject canvas, string name, string button, Action onClick)
	{
		var panel = Make(name, parent: canvas);
		panel.AddComponent<Image>().color = new Color(1, 1, 1, 0);
		MakeButton(panel, button, onClick);
		panel.SetActive(false);
		return panel;
	}

	// A sphere of radius 0.5 x scale, with an optional Rigidbody and MeshRenderer.
	static GameObject Body(string name, float x, float y, string tag = "Untagged", float scale = 1, bool trigger = false, bool? kinematic = null)
	{
		var g = Make(name, x, y, tag: tag);
		g.transform.localScale = new Vector3(scale, scale, scale);
		g.AddComponent<SphereCollider>().isTrigger = trigger;
		// Without a kinematic value there is no Rigidbody, so the stub physics treats the body as
		// fixed ground that dynamic bodies rest on.
		if (kinematic == null) return g;
		g.AddComponent<MeshRenderer>();
		var body = g.AddComponent<Rigidbody>();
		body.isKinematic = kinematic.Value;
		body.constraints = RigidbodyConstraints.FreezePositionZ;
		return g;
	}

	static Transform Ball(string name, float x, float y, float rocketY)
	{
		// The rocket sits 1 below the ball. With both radii at 0.5, they meet at distance 1, so
		// the ball rests on the rocket until it moves away.
		Body("Rocket", x, rocketY).AddComponent<ROCKET>();
		return Body(name, x, y, kinematic: false).AddComponent<BALL>().transform;
	}

	static void Group(string name, float x, float y)
	{
		var group = Body(name, x, y, "GROUP", kinematic: true);
		var child = Body(name + "Ball", x, y, "UNBALLS", 0.3f, kinematic: true);
		child.transform.SetParent(group.transform);
		// The inactive child is skipped by Live, the physics and Status until a script activates
		// it.
		child.SetActive(false);
		group.AddComponent<GROUP>();
	}

	static void Menu()
	{
		var panel = Make("MemuPanel");
		MakeButton(panel, "PlayBtn");
		MakeButton(panel, "YinsiBtn");
		panel.AddComponent<MemuPanel>();
		Make("CSharpCallAndroid").AddComponent<CSharpCallAndroid>();
	}

	static void Level()
	{
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 12, -10);
		camera.AddComponent<Camera>();
		var follow = camera.AddComponent<CAMFOLLOW>();
		Make("ConfettiExplosionRainbow", parent: camera).SetActive(false);

		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<UIMANAGER>();
		MakeButton(canvas, "BackHomeBtn");
		MakeButton(canvas, "ResetBtn");
		ui.levelno = Make("levelno", parent: canvas).AddComponent<Text>();
		ui.LCPANEL = Panel(canvas, "LCPANEL", "NextBtn", ui.next);
		ui.LFPANEL = Panel(canvas, "LFPANEL", "RetryBtn", ui.RETRY);
		ui.physicss = new PhysicMaterial();
		ui.EE = Make("Explosion");
		ui.EE.SetActive(false);
		ui.sprites = new[] { new Sprite() };

		// Gate 1: ball A over a grey ball over the cup, a fail zone below.
		follow.target = Ball("BallA", -10, 11, 10);
		Body("GreyBall", -10, 8, "UNBALLS", kinematic: true);
		// At scale 2 the cup's trigger radius is 1.
		var cup = Body("Cup", -10, 4, scale: 2, trigger: true);
		cup.AddComponent<FINISH>().tm = cup.AddComponent<TextMesh>();
		Body("FailZone", -10, 0, scale: 2, trigger: true).AddComponent<levelfailtrger>();
		// Gate 2: ball B over a bomb.
		Ball("BallB", 0, 16, 15);
		Body("Bomb", 0, 12, "BOMB").AddComponent<BOMBEXP>();
		// Gate 3: ball C over two groups over a spike.
		Ball("BallC", 10, 21, 20);
		Group("Group1", 10, 17);
		Group("Group2", 10, 14);
		Body("Spike", 10, 9, "spike");
		Body("Rotator", 20, 0, "ROTATOR");
		Body("Rotator2", 25, 0, "ROT2");

		var manager = Make("gamemanager").AddComponent<gamemanager>();
		manager.colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
		manager.reqballs = 2;
		manager.changesize = true;
		manager.canvas = Make("GameCanvas");

		var sound = Make("SOUNDMAN");
		sound.AddComponent<AudioSource>();
		var soundman = sound.AddComponent<SOUNDMAN>();
		soundman.soundonbtn = MakeButton(sound, "SoundOnBtn", soundman.soundon);
		soundman.soundoffbtn = MakeButton(sound, "SoundOffBtn", soundman.soundoff);
		// Only the sound-on button starts visible.
		soundman.soundoffbtn.SetActive(false);
		Make("LightRays2D");
		Make("AdManager").AddComponent<AdManager>();
		Make("moverocket").AddComponent<moverocket>();
	}
}
