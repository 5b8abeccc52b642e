// Stand-in for the Unity engine's maths types (UnityEngine): Vector3, Quaternion, Color, Mathf and
// Random, with the members the game and the host use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude
		{
			get { return (float) Math.Sqrt (Dot (this, this)); }
		}

		public Vector3 normalized
		{
			// Only an exact zero length gives zero in this stub. Unity's normalized also returns
			// zero for lengths of 1e-5 or less.
			get { return magnitude > 0 ? this / magnitude : zero; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// The angle in degrees, 0 to 180.
		public static float Angle (Vector3 from, Vector3 to)
		{
			double cos = Math.Max (-1, Math.Min (1, Dot (from.normalized, to.normalized)));
			return (float) (Math.Acos (cos) * Mathf.Rad2Deg);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var axis = new Vector3 (q.x, q.y, q.z);
			var t = 2 * Vector3.Cross (axis, v);
			return v + q.w * t + Vector3.Cross (axis, t);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			var n = axis.normalized;
			double half = angle * Mathf.Deg2Rad / 2;
			float s = (float) Math.Sin (half);
			return new Quaternion (n.x * s, n.y * s, n.z * s, (float) Math.Cos (half));
		}

		// Rotates about z, then x, then y, as Unity's Euler angles do.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		// Faces the direction with world up kept up.
		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = forward.normalized;
			return Euler ((float) -Math.Asin (f.y) * Mathf.Rad2Deg, (float) Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 1, 0); } }
		public static Color cyan { get { return new Color (0, 1, 1); } }
		public static Color white { get { return new Color (1, 1, 1); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float) (Math.PI / 180);
		public const float Rad2Deg = (float) (180 / Math.PI);

		public static float Sin (float f) { return (float) Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp01 (float f) { return Math.Max (0, Math.Min (1, f)); }
		public static int RoundToInt (float f) { return (int) Math.Round (f); }
	}

	public static class Random
	{
		private static int _seed;
		private static System.Random _generator = new System.Random ();

		public static int seed
		{
			get { return _seed; }
			set
			{
				_seed = value;
				_generator = new System.Random (value);
			}
		}

		public static float value
		{
			// NextDouble never returns 1, so this stub's value lies in [0, 1). Unity's
			// Random.value is inclusive and can also return 1.
			get { return (float) _generator.NextDouble (); }
		}

		// The upper bound is excluded.
		public static int Range (int min, int max)
		{
			return max > min ? _generator.Next (min, max) : min;
		}
	}
}
