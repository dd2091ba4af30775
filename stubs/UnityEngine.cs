// Stand-in for the Unity engine (UnityEngine), which no registry serves and which cannot run here.
// It is not the engine and draws nothing: it holds the objects of one scene, lets the game's
// scripts reach each other as Unity lets them, and runs their Awake, Start, Update and coroutines
// each time the host calls Engine.Frame. The host reads the objects to show them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		public static Object Instantiate(Object original) {
			GameObject copy = ((GameObject)original).Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.localPosition = position;
			return copy;
		}

		public static void Destroy(Object obj, float t) {
			Engine.destroys.Add(((GameObject)obj, Engine.time + t));
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject obj in Engine.objects) {
				T component = obj.GetComponent<T>();
				if (component != null && obj.activeInHierarchy) {
					return component;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		bool active = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		// As in Unity, a RectTransform among the components takes the place of the Transform.
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Add(Array.IndexOf(components, typeof(RectTransform)) < 0 ? typeof(Transform) : typeof(RectTransform));
			foreach (Type type in components) {
				if (!typeof(Transform).IsAssignableFrom(type)) {
					Add(type);
				}
			}
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Like Unity's, it finds only objects that are active in the hierarchy.
		public static GameObject Find(string name) {
			return Engine.objects.Find(obj => obj.name == name && obj.activeInHierarchy);
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)Add(typeof(T));
		}

		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					behaviour.Call(methodName);
				}
			}
		}

		Component Add(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Copies this object with its children and their components, and the public fields of
		// those, as Unity copies serialized fields; a copy keeps whether it is active itself.
		internal GameObject Copy() {
			GameObject copy = new GameObject(name, transform.GetType());
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (component is Transform) {
					continue;
				}
				Component added = copy.Add(component.GetType());
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(added, field.GetValue(component));
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy().transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// Positions are kept local only, so worldPositionStays changes nothing here.
		public void SetParent(Transform parent, bool worldPositionStays) {
			if (this.parent != null) {
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
		}

		public Transform FindChild(string name) {
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class RectTransform : Transform {
	}

	public class MonoBehaviour : Component {
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal bool awoken;
		internal bool started;

		// Runs the routine up to its first yield now, and on from there in the frames to come.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(new Engine.Routine { owner = this, routine = routine });
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
		}

		internal void Call(string methodName) {
			MethodInfo method = Method(methodName);
			if (method != null) {
				method.Invoke(this, null);
			}
		}

		MethodInfo Method(string methodName) {
			string key = GetType().FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			return method;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's side: the scene's objects and the frame loop that Unity runs. Only behaviours
	/// whose object is active in the hierarchy take part.
	/// </summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(GameObject obj, float at)> destroys = new List<(GameObject obj, float at)>();
		internal static float time;

		public static void Reset() {
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			Input.held.Clear();
			time = 0f;
		}

		// One frame: every Awake due, then every Start due, then Update, then the coroutines that
		// are due, then the objects whose Destroy time has come.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			while (Run(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); }) > 0) {
			}
			Run(b => b.awoken && !b.started, b => { b.started = true; b.Call("Start"); });
			Run(b => b.started, b => b.Call("Update"));
			foreach (Routine routine in routines.ToArray()) {
				if (routine.resumeAt <= time && routine.owner.gameObject.activeInHierarchy) {
					Step(routine);
				}
			}
			foreach ((GameObject obj, float at) destroy in destroys.ToArray()) {
				if (destroy.at <= time) {
					destroys.Remove(destroy);
					Remove(destroy.obj);
				}
			}
		}

		static int Run(Predicate<MonoBehaviour> due, Action<MonoBehaviour> call) {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in objects) {
				foreach (Component component in obj.components) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && due(behaviour)) {
						behaviours.Add(behaviour);
					}
				}
			}
			int called = 0;
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.gameObject.activeInHierarchy && due(behaviour)) {
					call(behaviour);
					called++;
				}
			}
			return called;
		}

		internal static void Step(Routine routine) {
			routines.Remove(routine);
			if (routine.routine.MoveNext()) {
				WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
				routine.resumeAt = time + (wait == null ? 0f : wait.seconds);
				routines.Add(routine);
			}
		}

		static void Remove(GameObject obj) {
			obj.destroyed = true;
			obj.transform.SetParent(null, false);
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children.ToArray()) {
				Remove(child.gameObject);
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		// The keys that the host holds down in this frame.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}
	}

	public enum RuntimePlatform {
		LinuxPlayer,
		Android
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static event Action quitting;

		public static void Quit() {
			if (quitting != null) {
				quitting();
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The top is left out, as in Unity's Range for ints.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion();
	}

	// Art is a blank placeholder: a sprite has only the name of what it shows.
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	// Plays no animation.
	public class Animator : Component {
		public void SetTrigger(string name) {
		}
	}

	// Plays no sound.
	public class AudioSource : Component {
		public void Play() {
		}
	}
}
