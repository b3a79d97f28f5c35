// A plain stand-in for Unity, not Unity's code: the vector, rotation, colour and random helpers that the scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public enum Space { World, Self }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
		public void Normalize() { this = normalized; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public static float Angle(Vector3 a, Vector3 b) {
			float m = a.magnitude * b.magnitude;
			return m < 1e-10f ? 0 : MathF.Acos(Math.Clamp(Dot(a, b) / m, -1, 1)) / Mathf.Deg2Rad;
		}
	}

	// Unity's Euler order (z, then x, then y) is System.Numerics' yaw = y, pitch = x, roll = z.
	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion Euler(Vector3 e) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));
		}

		internal static Quaternion AngleAxis(float degrees, Vector3 axis) {
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), degrees * Mathf.Deg2Rad));
		}

		public static Quaternion LookRotation(Vector3 f) {
			return Euler(new Vector3(MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)), MathF.Atan2(f.x, f.z), 0) / Mathf.Deg2Rad);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1))); }

		internal Quaternion Inverse() { return new Quaternion(N.Quaternion.Inverse(q)); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }

		public static Vector3 operator *(Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180, Epsilon = float.Epsilon;
		public static float Min(float a, float b) { return MathF.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return MathF.Max(a, b); }
		public static float Tan(float f) { return MathF.Tan(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }

		public static float SmoothStep(float from, float to, float t) {
			t = Math.Clamp(t, 0, 1);
			t = t * t * (3 - 2 * t);
			return from * (1 - t) + to * t;
		}
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
	}

	// One seeded generator, so that a run repeats; the host seeds it as it loads a level.
	public static class Random {
		internal static System.Random generator = new System.Random(0);
		public static int Range(int min, int max) { return generator.Next(min, max); }
		/// <summary>
		/// The result is at least min and below max; Unity's float Range can also return max
		/// itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}
}
