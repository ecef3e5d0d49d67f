// Does Unity's part for the game's scripts: builds the levels, runs the frames and feeds them
// the typed lines, then shows what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Only these names are accepted by the level command; any other name falls to the default case
	/// and loads nothing.
	/// </summary>
	private static readonly string[] levels = { "Menu", "HighScore", "gamePlay_1" };

	public static void Main () {
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Step(line);
		}
	}

	public static void Start () {
		// Parsing and printing then use '.' as the decimal point whatever the machine's culture,
		// so "wait 0.5" and Show's "0.50" read the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine.Load calls this loader to build each level, so it must be set before the first
		// LoadLevel.
		Engine.loader = Build;
		Application.LoadLevel("Menu");
		Show();
	}

	public static void Step (string line) {
		// Only the first word is split off as the command; the rest, trimmed on the next line, is
		// the argument, so a name with a space such as "Main Camera" stays whole.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Every reading of the argument is made up front: as an object name, a key and a number.
		// Each case's guard picks the one it needs, and a failed guard sends the line to the
		// default case.
		GameObject target = GameObject.Find(arg);
		GameObject car = GameObject.Find("Car");
		KeyCode key;
		// TryParse also accepts any integer string, so IsDefined keeps only values that name one
		// of the keys.
		bool isKey = Enum.TryParse(arg, out key) && Enum.IsDefined(key);
		float number;
		bool isNumber = float.TryParse(arg, out number);
		switch (words.Length > 0 ? words[0] : "") {
			case "wait" when isNumber:
				// A frame is 0.02 s, so seconds times 50 gives frames: "wait 2.1" runs 105 frames,
				// while "wait 0.005" rounds to 0 and runs none.
				Run((int)Math.Round(number * 50));
				break;
			case "press" when isKey:
				// The key is down for exactly one frame, so GetKeyDown sees it once; the release
				// frame then lets GetKeyUp see it, since Input.NextFrame clears both after each
				// frame.
				Input.Hold(key);
				Run(1);
				Input.Release(key);
				Run(1);
				break;
			case "hold" when isKey:
				Input.Hold(key);
				break;
			case "release" when isKey:
				Input.Release(key);
				break;
			case "tilt" when isNumber:
				SystemInfo.supportsAccelerometer = true;
				Input.acceleration = new Vector3(number, 0f, 0f);
				break;
			// Mouse messages go only to visible GUI elements, so clicking a button parked off
			// screen at y 1.2 is refused.
			case "hover" when OnScreen(target):
				target.SendMessage("OnMouseEnter");
				break;
			case "click" when OnScreen(target):
				target.SendMessage("OnMouseDown");
				break;
			case "leave" when OnScreen(target):
				target.SendMessage("OnMouseExit");
				break;
			// The car's components get the collision with the target as the other object;
			// "Bot(Clone)" finds the first active copy.
			case "hit" when car != null && target != null:
				car.SendMessage("OnCollisionEnter", new Collision(target));
				break;
			case "pick" when car != null && target?.GetComponent<Collider>() != null:
				car.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
				break;
			case "level" when levels.Contains(arg):
				Application.LoadLevel(arg);
				break;
			default:
				// Returns before Show, so a rejected line prints only this message and changes
				// nothing.
				Console.WriteLine("unknown, or not here now: " + line);
				return;
		}
		Show();
	}

	private static void Run (int frames) {
		for (int i = 0; i < frames && !Application.hasQuit; i++) {
			Engine.Frame();
		}
	}

	// A GUI element that the player can see and touch.
	private static bool OnScreen (GameObject o) {
		if (o == null) {
			return false;
		}
		Vector3 p = o.transform.position;
		// Positions are screen fractions, so x and y must both lie in 0 to 1; the y of 1.2 or 1.5
		// that Build uses hides an element.
		return p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f
			&& (o.GetComponent<GUIText>() != null || o.GetComponent<GUITexture>() != null);
	}

	private static void Show () {
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && OnScreen(o))) {
			GUIText text = o.GetComponent<GUIText>();
			// OnScreen guarantees a GUIText or a GUITexture, so with no text the texture component
			// exists; a GUITexture with no texture set prints nothing after the position.
			string shows = text != null ? "\"" + text.text + "\"" : o.GetComponent<GUITexture>().texture?.name;
			Console.WriteLine(string.Format("  {0} ({1:0.00}, {2:0.00}) {3}", o.name, o.transform.position.x, o.transform.position.y, shows));
		}
		GameObject car = GameObject.Find("Car");
		if (car != null) {
			Vector3 p = car.transform.position;
			// The heading is the angle of the forward vector in the ground plane: (0, 0, 1) gives
			// 0, (1, 0, 0) gives 90 to the right, and negative values are to the left.
			Vector3 ahead = car.transform.rotation * new Vector3(0f, 0f, 1f);
			Console.WriteLine(string.Format("  car ({0:0.0}, {1:0.0}, {2:0.0}) heading {3:0}{4}", p.x, p.y, p.z,
				Math.Atan2(ahead.x, ahead.z) * 180 / Math.PI, PlayerControl.onPause ? ", paused" : ""));
			// Only copies of the bot are listed, since the tagged prefab was removed from the
			// level.
			Console.WriteLine("  traffic:" + string.Concat(GameObject.FindGameObjectsWithTag("Finish")
				.Select(b => string.Format(" ({0:0}, {1:0})", b.transform.position.x, b.transform.position.z))));
		}
		// Each frame clears and refills this list in OnGUI, so it holds only the last frame's
		// drawing.
		foreach (Texture drawn in GUI.drawn) {
			Console.WriteLine("  drawn " + drawn.name);
		}
	}

	private static GameObject Make (string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	// A GUI texture, its placeholder named after the object.
	private static GameObject Gui (string name, float x, float y, float z) {
		GameObject o = Make(name, x, y, z);
		o.AddComponent<GUITexture>().texture = new Texture2D(1, 1) { name = name };
		return o;
	}

	private static void Text (string name, float x, float y) {
		Make(name, x, y, 0f).AddComponent<GUIText>().text = "";
	}

	// A pickup: drawn, and a trigger for the car.
	private static GameObject Prop (string name, float x, float y, float z) {
		GameObject o = Make(name, x, y, z);
		o.AddComponent<Renderer>();
		o.AddComponent<Collider>();
		return o;
	}

	// Attaches a script, its textures and clips blank placeholders named after their fields.
	private static T Add<T> (GameObject o) where T : MonoBehaviour, new() {
		// This runs inside Build, which Engine.Load calls before Awake, so the placeholders exist
		// before any script starts; the tests look for them by name, as auCrash or onRetry.
		T script = o.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = field.Name });
			} else if (typeof(Texture).IsAssignableFrom(field.FieldType)) {
				field.SetValue(script, new Texture2D(1, 1) { name = field.Name });
			}
		}
		return script;
	}

	private static void Build (string level) {
		// Objects are found by name and hidden by position, so names and coordinates must match
		// what the tests look up; a y of 1.2 or more starts off screen.
		if (level == "Menu") {
			Add<Quit>(Make("Quit", 0f, 0f, 0f));
			Gui("GUI_Exit_Table", 0.5f, 1.5f, 0.1f);
			Add<YesToExit>(Gui("YES_Button", 0.34f, 1.2f, 0.2f));
			Gui("NO_Button", 0.488f, 1.2f, 0.2f);
			Add<Vote>(Gui("Vote_Button", 0.638f, 1.2f, 0.2f));
			Add<AnimateButtons>(Add<Retry>(Gui("Play_Button", 0.5f, 0.6f, 0.2f)).gameObject);
		} else if (level == "HighScore") {
			Gui("GUI_HighScore", 0.5f, 0.85f, 1f);
			for (int i = 1; i <= 5; i++) {
				Gui("GUI_" + i, 0.4f, 0.8f - 0.1f * i, 1f);
				Text("h" + i, 0.6f, 0.8f - 0.1f * i);
			}
			Gui("Back_Button", 0.2f, 0.15f, 1f);
			Add<ResetHighScore>(Gui("Reset_Button", 0.8f, 0.15f, 1f));
			Gui("Reset_Table", 0.5f, 1.2f, 1f);
			Add<YesToReset>(Gui("YES_Button", 0.4f, 1.2f, 2f));
			Gui("NO_Button", 0.6f, 1.2f, 2f);
		} else {
			// The car starts at x 1000; the road bounds the tests check, near 972 and 1027, lie
			// around it.
			GameObject car = Make("Car", 1000f, 1f, 0f);
			car.AddComponent<AudioSource>();
			Add<PlayerControl>(car);
			for (int i = 1; i <= 4; i++) {
				Add<RotateWheel>(Make("Wheel_" + i, 1000f, 0.5f, 0f)).transform.parent = car.transform;
			}
			GameObject camera = Make("Main Camera", 1000f, 26f, -30f);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
			Add<EnemyLoop>(camera);
			// The bot is a prefab: kept out of the level, copied by the pool.
			GameObject bot = Make("Bot", 0f, 0f, 0f);
			bot.tag = "Finish";
			GameObject body = Make("body", 0f, 0f, 0f);
			body.tag = "body";
			body.AddComponent<Renderer>().material.mainTexture = new Texture2D(1, 1) { name = "body" };
			body.transform.parent = bot.transform;
			// Removal also takes out the body child, so the prefab is never updated, found or
			// listed; the pool keeps the reference, and copies made by Instantiate are named
			// Bot(Clone) and join the level.
			Engine.Remove(bot);
			Add<EnemyPool>(Make("EnemyPool", 0f, 0f, 0f)).pooledObject = bot;
			Text("GUI_Point", 0.4f, 0.94f);
			Text("GUI_Speed", 0.6f, 0.94f);
			Text("GUI_FinalPoint", 0.5f, 1.2f);
			Add<Pause>(Gui("GUI_Pause", 0.95f, 0.935f, 1f));
			Add<Retry>(Gui("GUI_Continue", 0.8f, 1.2f, 0f));
			Add<YesToExit>(Gui("GUI_Exit", 0.2f, 1.2f, 0f));
			for (int i = 1; i <= 3; i++) {
				Gui("GUI_Life_" + i, 0.05f + 0.075f * (i - 1), 0.94f, 0f);
			}
			Add<changeTexture>(Gui("GUI_Top", 0.5f, 1.2f, 1f));
			GameObject coin = Prop("Coin", 1000f, 1f, 300f);
			coin.tag = "coin";
			Add<RotateCoin>(coin);
			// The life pickup starts 2500 ahead; the tests find it moved on to 7500 after it is
			// picked.
			Prop("Life", 1010f, 3f, 2500f);
		}
	}
}
