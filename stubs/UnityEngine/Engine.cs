// Stand-in for the Unity engine: the frame, the levels, time, input, the device and the math.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's part: the level's objects, the loader that builds a level and the frame.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> loader;
		private static List<Repeating> repeating = new List<Repeating>();
		private static float time;
		private static float fixedTime;

		private class Repeating {
			public MonoBehaviour behaviour;
			public string method;
			public float due;
			public float rate;
		}

		// Drops the old level's objects, builds the new one, then Awake on all before Start on any.
		public static void Load (string level) {
			objects.Clear();
			repeating.Clear();
			GUI.drawn.Clear();
			Application.loadedLevelName = level;
			loader(level);
			Broadcast("Awake");
			Broadcast("Start");
		}

		// A frame of 0.02 s: the physics steps of 0.02 s catch up with the scaled time, so none
		// runs while the time stands still.
		public static void Frame () {
			time += 0.02f * Time.timeScale;
			Time.deltaTime = 0.02f;
			while (fixedTime + 0.02f <= time + 0.0001f) {
				fixedTime += 0.02f;
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = 0.02f * Time.timeScale;
			Broadcast("Update");
			foreach (Repeating r in repeating.ToArray()) {
				if (r.due <= time && objects.Contains(r.behaviour.gameObject)) {
					r.due += r.rate;
					Call(r.behaviour, r.method, null);
				}
			}
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			Input.NextFrame();
		}

		// Takes an object and its children out of the level.
		public static void Remove (GameObject o) {
			if (o == null) {
				return;
			}
			objects.Remove(o);
			foreach (Transform child in o.transform.children) {
				Remove(child.gameObject);
			}
		}

		internal static IEnumerable<GameObject> Active () {
			return objects.Where(o => o.activeInHierarchy);
		}

		internal static void Repeat (MonoBehaviour behaviour, string method, float delay, float rate) {
			repeating.Add(new Repeating { behaviour = behaviour, method = method, due = time + delay, rate = rate });
		}

		// A script's exception is printed and the game goes on, as Unity logs it.
		internal static void Call (Component target, string method, object value) {
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}

		private static void Broadcast (string method) {
			foreach (GameObject o in objects.ToArray()) {
				if (o.activeInHierarchy && objects.Contains(o)) {
					o.SendMessage(method);
				}
			}
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool hasQuit;

		public static void LoadLevel (string name) {
			Engine.Load(name);
		}

		public static void Quit () {
			hasQuit = true;
			Console.WriteLine("quit");
		}

		public static void OpenURL (string url) {
			Console.WriteLine("open URL: " + url);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public enum KeyCode { LeftArrow, RightArrow, Escape }

	public static class Input {
		public static Vector3 acceleration;
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKey (KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return up.Contains(key);
		}

		// The host's part: a key goes down or up, seen as such during the next frame.
		public static void Hold (KeyCode key) {
			held.Add(key);
			down.Add(key);
		}

		public static void Release (KeyCode key) {
			held.Remove(key);
			up.Add(key);
		}

		internal static void NextFrame () {
			down.Clear();
			up.Clear();
		}
	}

	// Kept for the program's run.
	public static class PlayerPrefs {
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void Save () {
		}

		public static void DeleteAll () {
			values.Clear();
		}
	}

	public enum ScreenOrientation { AutoRotation }

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class SystemInfo {
		public static bool supportsAccelerometer;
	}

	public static class Handheld {
		public static void Vibrate () {
			Console.WriteLine("vibrate");
		}
	}

	public enum ScaleMode { StretchToFill }

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {
		// What was drawn in the last frame.
		public static List<Texture> drawn = new List<Texture>();

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			drawn.Add(image);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		// The max is excluded.
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		private System.Numerics.Quaternion value;

		private Quaternion (System.Numerics.Quaternion value) {
			this.value = value;
		}

		// Degrees; z, then x, then y, as in Unity.
		public static Quaternion Euler (float x, float y, float z) {
			float radians = MathF.PI / 180f;
			return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
		}

		public static Quaternion Slerp (Quaternion from, Quaternion to, float t) {
			return new Quaternion(System.Numerics.Quaternion.Slerp(from.value, to.value, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator * (Quaternion lhs, Quaternion rhs) {
			return new Quaternion(lhs.value * rhs.value);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}
}
