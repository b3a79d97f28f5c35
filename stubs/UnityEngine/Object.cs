// A plain stand-in for Unity, not Unity's code: objects, components and transforms as the game's scripts use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Component {
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component {
			GameObject copy = Host.Copy(original.gameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in Host.Tree(copy).SelectMany(o => o.components).ToList()) Host.Send(c, "Awake");
			return (T)copy.components[original.gameObject.components.IndexOf(original)];
		}

		public static void Destroy(Object obj, float t = 0) { Host.destroys.Add((obj, Time.time + t)); }

		public static T FindObjectOfType<T>() { return Host.All<T>().FirstOrDefault(); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Host.loading) Host.Send(c, "Awake");
			return c;
		}

		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag that no object carries gives an empty array; Unity throws for a tag not defined in
		/// its tag settings.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		/// <summary>
		/// Fields are copied as they stand, so a reference to an object inside the copied hierarchy
		/// still points into the original; Unity's Instantiate redirects such references to the
		/// copies.
		/// </summary>
		internal Component Clone() { return (Component)MemberwiseClone(); }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() {
			return Host.Tree(gameObject).Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() {
			Transform t = transform;
			while (t != null && t.GetComponent<T>() == null) t = t.parent;
			return t == null ? default(T) : t.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Parents' rotation and position apply here but not their scale, which Unity's world
			// position also includes.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate(Vector3 axis, float degrees) { localRotation = localRotation * Quaternion.AngleAxis(degrees, axis); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z)); }

		public void Rotate(Vector3 axis, float degrees, Space space) {
			if (space == Space.Self) Rotate(axis, degrees);
			else rotation = Quaternion.AngleAxis(degrees, axis) * rotation;
		}

		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}
}
