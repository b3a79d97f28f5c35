// A plain stand-in for Unity, not Unity's code: the script life cycle, clock, input and levels.
// Host holds what only the host program does: layer names, the level table, input axes and running frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static readonly string[] layers = new string[32];
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static bool loading;
		internal static int pending = -1;
		static Dictionary<string, float> lastAxes = new Dictionary<string, float>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Every object of the scene goes, level `index` is built anew, then its objects get Awake.
		public static void Load(int index) {
			foreach (GameObject o in objects.ToList()) Kill(o);
			destroys.Clear();
			touching.Clear();
			pending = -1;
			Random.generator = new System.Random(index);
			loading = true;
			levels[index]();
			loading = false;
			// Awake goes here to every component, inactive ones such as InGameCanvas included;
			// Unity sends it to an object only once that object is active.
			foreach (Component c in objects.SelectMany(o => o.components).ToList()) Send(c, "Awake");
		}

		// Keeps an object built by a level out of the scene, as a prefab for Instantiate.
		public static Transform Prefab(GameObject prefab) {
			foreach (GameObject o in Tree(prefab)) objects.Remove(o);
			return prefab.transform;
		}

		// Runs frames of 0.02 s (Unity's fixed step, one FixedUpdate a frame) for that much game time.
		public static void Play(float seconds) {
			for (int i = (int)MathF.Round(seconds / 0.02f); i > 0; i--) Frame(0.02f);
		}

		public static IEnumerable<T> All<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
		}

		static void Frame(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			List<Component> live = All<Component>().ToList();
			foreach (Component c in live.Where(c => !c.started)) {
				c.started = true;
				Send(c, "Start");
			}
			Each(live, "FixedUpdate");
			List<SphereCollider> cs = All<SphereCollider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			// Contacts are tested only between sphere colliders, by centre distance against the
			// summed radii, and any pair gets OnCollisionEnter on first overlap. Unity sends that
			// message only when a Rigidbody takes part, and it filters pairs by layer.
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius
						&& now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j]))) {
						Each(cs[i].gameObject.components.ToList(), "OnCollisionEnter", new Collision { collider = cs[j] });
						Each(cs[j].gameObject.components.ToList(), "OnCollisionEnter", new Collision { collider = cs[i] });
					}
			touching = now;
			Each(live, "Update");
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) {
				destroys.Remove(d);
				Kill((GameObject)d.obj);
			}
			lastAxes = new Dictionary<string, float>(axes);
			if (pending >= 0) Load(pending);
		}

		static void Each(List<Component> components, string message, params object[] args) {
			foreach (Component c in components)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Send(c, message, args);
		}

		internal static void Send(Component c, string message, params object[] args) {
			if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
				messages[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		static void Kill(GameObject go) {
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject o in Tree(go).ToList()) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
		}

		internal static IEnumerable<GameObject> Tree(GameObject go) {
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		internal static GameObject Copy(GameObject original, Transform parent) {
			GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) {
				Component copy = c.Clone();
				copy.gameObject = go;
				go.components.Add(copy);
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform);
			return go;
		}

		// A press is the frame in which the axis rises from 0, as Input sees it.
		internal static bool Pressed(string axis) { return Input.GetAxis(axis) > 0 && lastAxes.GetValueOrDefault(axis) == 0; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		/// <summary>
		/// Returns the value the host set, or 0 for an axis never set; Unity throws for an axis
		/// that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return Host.axes.GetValueOrDefault(axisName); }
	}

	public static class Application {
		public static void LoadLevel(int index) { Host.pending = index; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// Gizmos are drawn only by Unity's editor, which calls OnDrawGizmos: here they draw nothing.
	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
}
