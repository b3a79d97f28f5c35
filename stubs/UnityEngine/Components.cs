// A plain stand-in for Unity, not Unity's code: rendering, sound, physics and navigation, with the behaviour the scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		public Material material = new Material();
	}

	// Values kept by name; nothing is drawn.
	public class Material {
		readonly Dictionary<string, object> values;

		public Material() { values = new Dictionary<string, object>(); }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); }

		T Get<T>(string name, T otherwise) { return values.TryGetValue(name, out object v) ? (T)v : otherwise; }

		public Color color { set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Vector3 GetTextureOffset(string name) { return Get(name + "Offset", Vector3.zero); }
		public void SetTextureOffset(string name, Vector3 value) { values[name + "Offset"] = value; }
		public Vector3 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector3 mainTextureScale { get { return Get("_MainTexScale", new Vector3(1, 1, 0)); } set { values["_MainTexScale"] = value; } }
	}

	public class AudioSource : Component {
		float level = 1;
		public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once set in this stub, unlike Unity, where it turns false when the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component {
		public float duration = 5;
	}

	// Marks the island.
	public class Terrain : Component { }

	public class Collider : Component {
		// Casts the ray against this collider alone.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			// hitInfo is left empty in this stub, unlike Unity, which fills in the hit point and
			// distance on a hit.
			return gameObject.activeInHierarchy && Physics.Meets((SphereCollider)this, ray.origin, ray.origin + ray.direction * maxDistance);
		}
	}

	// Colliders are spheres centred on their object's position.
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collision {
		public Collider collider { get; internal set; }
	}

	public static class LayerMask {
		public static int GetMask(params string[] layerNames) { return layerNames.Sum(n => 1 << Array.IndexOf(Host.layers, n)); }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit { }

	public static class Physics {
		// True when the segment meets an active collider on a layer of the mask.
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			return Host.All<SphereCollider>().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && Meets(c, start, end));
		}

		internal static bool Meets(SphereCollider c, Vector3 start, Vector3 end) {
			Vector3 d = end - start;
			float length2 = Vector3.Dot(d, d);
			Vector3 p = c.transform.position;
			float t = length2 > 0 ? Math.Clamp(Vector3.Dot(p - start, d) / length2, 0, 1) : 0;
			return Vector3.Distance(start + d * t, p) <= c.radius;
		}
	}

	public struct NavMeshHit {
		public Vector3 position;
	}

	// The nav mesh is the sea plane y = 0.
	public static class NavMesh {
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			// areaMask is ignored in this stub, unlike Unity, which samples only those areas.
			return Math.Abs(sourcePosition.y) <= maxDistance;
		}
	}

	// Each frame moves its object over the sea towards the destination at speed, facing where it goes.
	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		Vector3 goal;
		bool hasGoal;

		public Vector3 destination { get { return goal; } set { goal = value; hasGoal = true; } }
		public float remainingDistance { get { return hasGoal ? Way().magnitude : 0; } }

		Vector3 Way() {
			Vector3 way = goal - transform.position;
			way.y = 0;
			return way;
		}

		void Update() {
			float left = remainingDistance;
			if (left == 0) return;
			transform.rotation = Quaternion.LookRotation(Way());
			transform.position += Way() * Math.Min(1, speed * Time.deltaTime / left);
		}
	}
}
