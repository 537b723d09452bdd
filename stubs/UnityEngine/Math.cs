// Stand-in for the Unity engine's math types (UnityEngine): vectors, quaternions with Unity's Euler
// conventions (z, then x, then y), colours, Mathf and Random, as the game's scripts call them.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return FormattableString.Invariant ($"({x:F2}, {y:F2})"); }
	}

	/// <summary>
	/// Unlike Unity's Vector3, this stub has no == operator with a tolerance, so vectors compare
	/// only through the struct's default Equals, exactly and field by field.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
		public override string ToString () { return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis / axis.magnitude;
			double half = angle * Math.PI / 360;
			float s = (float) Math.Sin (half);
			return new Quaternion (n.x * s, n.y * s, n.z * s, (float) Math.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (degrees (ex), degrees (ey), degrees (ez));
			}
		}

		static float degrees (double radians) { return (float) ((radians * 180 / Math.PI + 360) % 360); }

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (1, dot * sign)), sin = Math.Sin (angle);
			float ka = sin < 1e-5 ? 1 - t : (float) (Math.Sin ((1 - t) * angle) / sin);
			float kb = (sin < 1e-5 ? t : (float) (Math.Sin (t * angle) / sin)) * sign;
			return new Quaternion (a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public override string ToString () { return FormattableString.Invariant ($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Max (params float[] values) { return values.Length == 0 ? 0 : System.Linq.Enumerable.Max (values); }
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		/// <summary>
		/// Seeds System.Random, whose sequence differs from Unity's generator, so a seed gives
		/// other numbers here than in Unity.
		/// </summary>
		public static void InitState (int seed) { generator = new System.Random (seed); }
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }
		/// <summary>
		/// Never returns max, since NextDouble stays below 1. Unity's float Range includes max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) generator.NextDouble () * (max - min); }
	}
}
