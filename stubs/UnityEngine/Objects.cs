// Stand-in for the Unity engine: objects, components and the transform, as the scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			return source.Copy(source.name + "(Clone)");
		}

		/// <summary>
		/// Removes at once, unlike Unity, which destroys at the end of the frame; anything but a
		/// GameObject throws here.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.Remove((GameObject)obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }

		internal virtual Component Clone (GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		// Runs on scaled time: first after time seconds, then every repeatRate seconds.
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.Repeat(this, methodName, time, repeatRate);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		private bool active = true;
		private List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find (string name) {
			return Engine.Active().FirstOrDefault(o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Active().Where(o => o.tag == tag).ToArray();
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method of that name on every script of the object.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray()) {
				// A method that no component has is skipped silently here, while Unity's default
				// SendMessage logs an error.
				Engine.Call(component, methodName, value);
			}
		}

		internal GameObject Copy (string copyName) {
			GameObject copy = new GameObject(copyName) { tag = tag, active = active };
			copy.components = components.Select(c => c.Clone(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(child.gameObject.name).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public enum Space { Self }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, null throws here instead of detaching, the old parent keeps the child
			// in its list, and a child does not move with its parent.
			set { parentTransform = value; value.children.Add(this); }
		}

		// Moves in the object's own space.
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate (Vector3 eulerAngles, Space relativeTo) {
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		internal override Component Clone (GameObject owner) {
			Transform copy = (Transform)base.Clone(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public class Camera : Component {
		public static Camera main {
			// Throws when nothing tagged MainCamera is active; Unity returns null.
			get { return GameObject.FindGameObjectsWithTag("MainCamera").First().GetComponent<Camera>(); }
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;

		public Collision (GameObject gameObject) {
			this.gameObject = gameObject;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public bool loop;
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			// isPlaying stays true until Stop, while in Unity it turns false when a non-looping
			// clip ends.
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	// Blank placeholders with a name.
	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Clone (GameObject owner) {
			Renderer copy = (Renderer)base.Clone(owner);
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class GUITexture : Component {
		public Texture texture;
	}

	public class GUIText : Component {
		public string text;
	}
}
