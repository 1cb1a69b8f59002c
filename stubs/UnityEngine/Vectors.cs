// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// vectors, quaternion, colour, Mathf and Random.
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y); } }
		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		/// <summary>
		/// Compares both coordinates exactly, unlike Unity, whose Vector2 == also counts two points
		/// within a tiny distance as equal, so nearly equal vectors compare unequal here.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode (); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) {}
		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) {}
		internal N.Vector3 v { get { return new N.Vector3 (x, y, z); } }

		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return v.Length (); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return new Vector3 (N.Vector3.Lerp (a.v, b.v, Mathf.Clamp01 (t))); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.v + b.v); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.v - b.v); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.v * d); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.v * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.v / d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1) {}

		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color Lerp (Color a, Color b, float t) {
			t = Mathf.Clamp01 (t);
			return new Color (Mathf.Lerp (a.r, b.r, t), Mathf.Lerp (a.g, b.g, t), Mathf.Lerp (a.b, b.b, t), Mathf.Lerp (a.a, b.a, t));
		}
	}

	public class Mathf {
		public const float PI = (float)System.Math.PI;
		public const float Rad2Deg = 57.29578f;
		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Floor (float f) { return (float)System.Math.Floor (f); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static int Abs (int i) { return System.Math.Abs (i); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		internal static float Clamp01 (float t) { return System.Math.Clamp (t, 0, 1); }
	}

	// seeded again when the scene is cleared, so that a run can be repeated
	public class Random {
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		internal static System.Random generator = new System.Random (0);
		public static int Range (int min, int max) { return max > min ? generator.Next (min, max) : min; }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, unlike Unity, whose float
		/// Range can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (max - min) * (float)generator.NextDouble (); }
	}
}
